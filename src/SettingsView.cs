/*
 * Settings panel that shows only in the menu phase and holds a collapsible row of buttons toggled
 * by the settings button; both Show and Hide collapse that row. Opening syncs the vibration icon
 * from UserInfo and the music icon from the "Music" PlayerPrefs key, where 1 means on and a
 * missing key counts as on. The vibration and music buttons flip those stored values and swap the
 * icons to match. The no-ads button is hidden for premium users when the view wakes.
 */
using Dradeno.LevelViews;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsView : View<SettingsView>
{
    public float m_Size;
    public RectTransform m_ButtonContainer;
    public List<GameObject> m_Buttons;
    public GameObject m_NoAdsButton;
    public Image m_VibrationImage;
    public Sprite m_VibrationSprite, m_NoVibrationSprite;
    public Image m_MusicImage;
    public Sprite m_MusicSprite, m_NoMusicSprite;

    /// <summary>
    /// Whether the button row is expanded; changed only by Open and Close.
    /// </summary>
    private bool m_Opened;
    private UserInfo m_UserInfo;

    protected override void Awake()
    {
        base.Awake();

        m_UserInfo = SingletonMB<UserInfo>.Instance;
        // Checked once here, so premium status gained later does not hide the button until the
        // view wakes again.
        m_NoAdsButton.SetActive(!DradenoSauce.IsPremium());
    }

    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            case GamePhase.MENU:
                Show();
                break;
            default:
                Hide();
                break;
        }
    }

    public override void Show()
    {
        base.Show();

        // Showing always starts collapsed, so an earlier expansion is never carried over.
        Close();
    }

    public override void Hide()
    {
        base.Hide();

        Close();
    }

    private void Open()
    {
        m_Opened = true;

        for (int i = 0; i < m_Buttons.Count; i++)
        {
            m_Buttons[i].SetActive(true);
        }

        // On opening, the vibration and music icons are synced to the saved state.
        if (m_UserInfo.IsVibration)
        {
            m_VibrationImage.sprite = m_VibrationSprite;
        }
        else
        {
            m_VibrationImage.sprite = m_NoVibrationSprite;
        }

        // A missing key reads as 1, the same default OnMusicButton uses, so music counts as on
        // until first toggled.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            m_MusicImage.sprite = m_MusicSprite;
        }
        else
        {
            m_MusicImage.sprite = m_NoMusicSprite;
        }
    }

    private void Close()
    {
        m_Opened = false;

        for (int i = 0; i < m_Buttons.Count; i++)
        {
            m_Buttons[i].SetActive(false);
        }
    }

    public void OnSettingsButton()
    {
        if (m_Opened)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public void OnRestoreButton()
    {
        DradenoSauce.RestorePurchases();
    }

    public void OnVibrationButton()
    {
        // The UserInfo flag is the stored state, and the icon is set to follow it.
        if (m_UserInfo.IsVibration)
        {
            m_UserInfo.IsVibration = false;
            m_VibrationImage.sprite = m_NoVibrationSprite;
        }
        else
        {
            // Vibrates once as feedback only when turning vibration on.
            Handheld.Vibrate();
            m_UserInfo.IsVibration = true;
            m_VibrationImage.sprite = m_VibrationSprite;
        }
    }

    public void OnMusicButton()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            m_MusicImage.sprite = m_NoMusicSprite;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 1);
            m_MusicImage.sprite = m_MusicSprite;
        }
    }

    public void OnGdprButton()
    {
        DradenoSauce.ShowGDPRSettings(null);
    }

    public void OnNoAdsButton()
    {

    }
}
