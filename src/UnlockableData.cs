/*
 * Describes an unlockable item whose unlocked flag, progress and novelty flag are stored as
 * persistent variables keyed by m_Key plus a suffix. Load must run before the properties do
 * anything: until then each getter returns false or 0 and each setter does nothing. Setting
 * Progress to at least the goal unlocks non-currency items, while Buy unlocks currency items
 * directly and ad items after a rewarded video. A change to Unlocked raises the static
 * OnDataUnlocked event, and unlocking also sets Novelty, which raises OnItemNoveltyChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockableData : ScriptableObject
{
    #region Public Types
    //ATTENTION !!! THIS ENUM DETERMINES THE ORDER OF WHAT IS SHOWN IN UNLOCKING CONDITIONS BANNER
    public enum EUnlockingMethod
    {
        TACKLE,
        JUKE,
        DISTANCE,
        INTERCEPTION,
        BALL_POSSESSION,
        SCORE_TOUCHDOWN,
        WIN,
        PLAYED_GAMES,
        REACH_RANK,
        PLAY_DAYS,
        SCORE_OVERTIME_TOUCHDOWN,
        CURRENCY,
        WATCH_AD,
    }

    public enum EUnlockingTimeframe
    {
        LIFETIME,
        ONE_GAME,
        ONE_DAY,
    }
    #endregion

    #region Events
    public delegate void OnItemNoveltyChangedEvent();
    public static OnItemNoveltyChangedEvent OnItemNoveltyChanged;

    public delegate void OnDataUnlockedEvent(UnlockableData _Data);
    public static OnDataUnlockedEvent OnDataUnlocked;
    #endregion

    #region Constantes Preferences
    /// <summary>
    /// Suffixes appended to m_Key to form the three preference keys, e.g. key "helmet" stores its
    /// unlocked flag under "helmet_u".
    /// </summary>
    public const string c_UnlockedKeySuffix = "_u";
    public const string c_ProgressKeySuffix = "_p";

    public const string c_NoveltyKeySuffix = "_n";
    #endregion

    #region Inspector
    public string m_UnlockDescription;
    public float m_UnlockingGoal;
    public EUnlockingMethod m_UnlockingMethod;
    public EUnlockingTimeframe m_UnlockingTimeframe;

    public string m_Key;
    public bool m_UnlockedByDefault;
    #endregion

    #region Accesseurs
    public bool Unlocked
    {
        get
        {
            return m_Unlocked != null ? m_Unlocked.Value : false;
        }

        set
        {
            // Only a real change goes through, so repeated unlocks raise OnDataUnlocked once; a
            // change back to false also raises it.
            if (m_Unlocked != null && m_Unlocked.Value != value)
            {
                m_Unlocked.Value = value;

                if (value)
                {
                    Novelty = true;
                }

                if (OnDataUnlocked != null)
                {
                    OnDataUnlocked(this);
                }
            }
        }
    }

    public float Progress
    {
        get
        {
            return m_UnlockingProgression != null ? m_UnlockingProgression.Value : 0;
        }

        set
        {
            if(m_UnlockingProgression != null)
            {
                m_UnlockingProgression.Value = value;

                // Approximately lets a float progress that lands just under the goal still count.
                // CURRENCY items never unlock from progress, only through Buy.
                if((m_UnlockingProgression.Value >= m_UnlockingGoal || Mathf.Approximately(m_UnlockingProgression.Value, m_UnlockingGoal)) && m_UnlockingMethod != EUnlockingMethod.CURRENCY)
                {
                    Unlocked = true;
                }
            }
        }
    }

    public void Buy()
    {
        if(m_UnlockingMethod == EUnlockingMethod.CURRENCY)
        {
            Unlocked = true;
        }

        // An ad item is handled only if a rewarded video is available. Watching it to completion
        // unlocks the item, and an incomplete video sets Unlocked to false.
        if(m_UnlockingMethod == EUnlockingMethod.WATCH_AD && XRHandler.IsRewardedVideoAvailable())
        {
            XRHandler.ShowRewardedVideo(complete =>
            {
                if (complete)
                {
                    Unlocked = true;
                }
                else
                {
                    Unlocked = false;
                }
            });
        }
    }

    public bool Novelty
    {
        get
        {
            return m_UnlockedNovelty != null ? m_UnlockedNovelty.Value : false;
        }

        set
        {
            if (m_UnlockedNovelty != null && m_UnlockedNovelty.Value != value)
            {
                m_UnlockedNovelty.Value = value;
                OnItemNoveltyChanged();
            }
        }
    }
    #endregion

    #region Public

    public PersistentVariable<bool> m_Unlocked;
    public PersistentVariable<float> m_UnlockingProgression;
    public PersistentVariable<bool> m_UnlockedNovelty;

    public virtual void Load()
    {
        // Creates the persistent variable on first load. When the variable already exists, a
        // default-unlocked item is forced unlocked even if it had been cleared.
        if (m_Unlocked == null)
        {
            m_Unlocked = new PersistentVariable<bool>(m_Key + c_UnlockedKeySuffix, m_UnlockedByDefault);
        }
        else
        { 
            // Manage the hack where we recently added default unlocked items.
            // May sadly also set unlocked some items that were locked when the player has not reached the needed conditions.
            // No possible way to deduce a perfect hack...
            if(m_UnlockedByDefault)
            {
                m_Unlocked.Value = true;
            }
        }

        if (m_UnlockingProgression == null)
        {
            m_UnlockingProgression = new PersistentVariable<float>(m_Key + c_ProgressKeySuffix, 0);
        }

        if (m_UnlockedNovelty == null)
        {
            m_UnlockedNovelty = new PersistentVariable<bool>(m_Key + c_NoveltyKeySuffix, false);
        }
    }

    public virtual void Show(Image _Icon)
    {

    }

    [ContextMenu("Clear Progress")]
    public void ClearProgress()
    {
        // Goes through the Unlocked setter so listeners hear the change, but writes progress
        // directly, so resetting it does not re-unlock the item.
        Unlocked = m_UnlockedByDefault;
        m_UnlockingProgression.Value = 0f;
    }

    [ContextMenu("Clear ALL DATA !!!!!")]
    public void ClearPlayerPrefs()
    {
        // Deletes every PlayerPrefs key, not only this item's.
        PlayerPrefs.DeleteAll();
    }
    #endregion
}
