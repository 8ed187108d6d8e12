/*
 * Shows the half-time marker or the marker for the current quarter whenever the break subview is
 * shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeBreakSubView : SubView{

    public GameObject m_HalfTime;
    public GameObject[] m_Quarter;

    private GameModeManager m_GameModeManager;

    protected override void Awake()
    {
        base.Awake();
        m_GameModeManager = GameModeManager.Instance;

    }

    public override void Show()
    {
        bool m_IsHalfMode = false;
        int m_CurrentTime = 0;
        // In half mode the step is never read, so every quarter marker stays off and only the
        // half-time object appears.
        if (m_GameModeManager.ModeValue == 2)
        {
            m_IsHalfMode = true;
        }
        else
        {
            m_CurrentTime = m_GameModeManager.GameMode.GetCurrentStep();
        }
        
        // Exactly one quarter marker is turned on, the one whose index matches the step. A step
        // beyond the array turns them all off.
        for (int i = 0; i < m_Quarter.Length; i++)
        {
            m_Quarter[i].SetActive(m_CurrentTime == i && !m_IsHalfMode);
        }

        m_HalfTime.SetActive(m_IsHalfMode);

        base.Show();
    }
}
