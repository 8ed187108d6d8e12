/*
 * Converts a stored XP total into a rank, where each rank costs the XP listed for it in RankData
 * and, past the last entry, each extra champion level costs the last entry's XP again. XP lives in
 * a static PersistentVariable keyed "xp", created lazily by the XP getter, and the setter compares
 * ranks before and after to raise OnRankUp. RefreshXP rolls a win or loss reward, and EarnXP
 * applies it, grants currency on a rank-up and passes the before/after rank info to the ranking
 * view fetched in Awake.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Rank", fileName = "RankData")]
public class RankData : ScriptableObject
{
    public Rank[] m_Ranks;
}

public class RankingManager : SingletonMB<RankingManager>
{
    #region Events

    /// <summary>
    /// Listeners receive a one-based rank number, the zero-based index plus one.
    /// </summary>
    public delegate void OnRankUpEvent(int _NewRank);
    public OnRankUpEvent OnRankUp;

    #endregion

    #region Inspector

    /// <summary>
    /// The serialized XP and rank values below are overwritten by every Rank call and are not read
    /// as input.
    /// </summary>
    [Header("RANKING")]

    [SerializeField]
    private int m_CurrentTotalXP = 0;
    [SerializeField]
    private int m_CurrentRank = 0;

    public RankData m_RankData;

    /// <summary>
    /// Base rewards; RefreshXP rolls a small range around each.
    /// </summary>
    [SerializeField]
    private int m_XpWin = 10, m_XpLose = 1;

    #endregion

    private RankingInfo m_Final;

    private Dradeno.LevelViews.RankingView m_RankingView;

    #region Events

    private const int c_DefaultXP = 0;

    #endregion

    #region PlayerPrefs

    private const string c_XPPrefKey = "xp";

    #endregion
    public static PersistentVariable<int> s_PersistentXP;

    public int XP
    {
        get
        {
            // Lazy creation; the setter depends on this having run, which its first read of XP
            // ensures.
            if (s_PersistentXP == null)
            {
                s_PersistentXP = new PersistentVariable<int>(c_XPPrefKey, c_DefaultXP);
            }
            return RankingManager.s_PersistentXP.Value;
        }
        set
        {
            // Reading XP here also creates s_PersistentXP if needed before the next line assigns
            // it.
            var oldRank = this.Rank(XP);
            s_PersistentXP.Value = value;
            var newRank = this.Rank(XP);

            // Only a net increase fires, and a jump across several ranks fires once with the final
            // rank.
            if (newRank.Rank > oldRank.Rank)
            {
                if (OnRankUp != null)
                {
                    OnRankUp(newRank.Rank + 1);
                }
            }
        }
    }

    [ContextMenu("Reset XP")]
    public void ResetXP()
    {
        this.XP = 0;
    }

    [ContextMenu("Become Champion")]
    public void BecomeChampion()
    {
        this.XP = 2194;
    }

    void Awake()
    {
        m_RankingView = SingletonMB<Dradeno.LevelViews.RankingView>.Instance;
    }

    public void RefreshXP(GamePhase _Gamephase)
    {
        int _GainXP = 0;

        switch (_Gamephase)
        {
            case GamePhase.SUCCESS:
                // Integer Range excludes the max: with m_XpWin 10 a success gives 9 to 12 XP, and
                // with m_XpLose 1 a failure gives 1 to 3.
                _GainXP = UnityEngine.Random.Range(m_XpWin - 1, m_XpWin + 3);
                break;
            case GamePhase.FAILURE:
                _GainXP = UnityEngine.Random.Range(m_XpLose, m_XpLose + 3);
                break;
            default:
                break;
        }

        // Phases other than success and failure still go through EarnXP with 0 XP.
        EarnXP(_GainXP, true);
    }

    public void EarnXP(int _GainXP, bool _DisplayPopUp = false)
    {
        // Computed from the XP before the gain is stored, so it describes the whole transition.
        RankUpInfo _RankUp = CheckRankUp(XP, _GainXP);
        if (_RankUp.NbRankUp > 0)
        {
            // A flat 10 currency per call that crosses at least one rank, however many ranks are
            // crossed.
            SingletonMB<UserInfo>.Instance.Currency += 10;
        }

        this.XP += _GainXP;

        m_RankingView.DisplayEarnXp(_RankUp, true);
    }

    private RankUpInfo CheckRankUp(int _CurrentXP, int _GainXP)
    {
        RankUpInfo _RankUp = default(RankUpInfo);

        _RankUp.NbXPEarn = _GainXP;

        _RankUp.Current = this.Rank(_CurrentXP);
        int _XPResult = _CurrentXP + _GainXP;
        _RankUp.Final = this.Rank(_XPResult);
        _RankUp.NbRankUp = _RankUp.Final.Rank - _RankUp.Current.Rank;

        return _RankUp;
    }

    public RankingInfo Rank(int _XP)
    {
        RankingInfo _Rank = default(RankingInfo);
        _Rank.Xp = _XP;
        // DefineRank subtracts rank costs from Xp in place, so Xp ends as the progress inside the
        // reached rank.
        _Rank.Rank = DefineRank(ref _Rank.Xp);
        int _LastRankIndex = m_RankData.m_Ranks.Length - 1;
        // Indices at or past the last entry reuse its data, and ChampionLevel counts how far past
        // it the player is; with 3 ranks, index 4 shows entry 2 with ChampionLevel 2.
        if (_Rank.Rank >= _LastRankIndex)
        {
            _Rank.RankName = m_RankData.m_Ranks[_LastRankIndex].m_RankName;
            _Rank.SpriteRank = DefineRankSprite(_LastRankIndex);
            _Rank.XpToReach = XpToReach(_LastRankIndex);
            _Rank.RankColor = m_RankData.m_Ranks[_LastRankIndex].m_RankColor;
            _Rank.ChampionLevel = _Rank.Rank - _LastRankIndex;
        }
        else
        {
            _Rank.RankName = m_RankData.m_Ranks[_Rank.Rank].m_RankName;
            _Rank.SpriteRank = DefineRankSprite(_Rank.Rank);
            _Rank.XpToReach = XpToReach(_Rank.Rank);
            _Rank.RankColor = m_RankData.m_Ranks[_Rank.Rank].m_RankColor;
            _Rank.ChampionLevel = 0;
        }

        // m_CurrentTotalXP mirrors the stored XP, not the _XP argument, while m_CurrentRank
        // mirrors the rank just computed.
        m_CurrentTotalXP = this.XP;
        m_CurrentRank = _Rank.Rank;

        return _Rank;
    }

    /// <summary>
    /// Rank passes indices capped at the last entry.
    /// </summary>
    public Sprite DefineRankSprite(int _Rank)
    {
        int _LastRankIndex = m_RankData.m_Ranks.Length;

        return _Rank <= _LastRankIndex ? m_RankData.m_Ranks[_Rank].m_RankVisual : m_RankData.m_Ranks[_LastRankIndex - 1].m_RankVisual;
    }

    /// <summary>
    /// XP cost of the given rank, reported by Rank as the amount needed to finish that rank.
    /// </summary>
    private int XpToReach(int _Rank)
    {
        int _LastRankIndex = m_RankData.m_Ranks.Length;

        return _Rank <= _LastRankIndex ? m_RankData.m_Ranks[_Rank].m_XP : m_RankData.m_Ranks[_LastRankIndex - 1].m_XP;
    }

    private int DefineRank(ref int _XP)
    {
        // Example with costs 10, 20, 30 and 65 XP: subtracting 10, 20 and 30 reaches rank 3 with 5
        // left, the last cost 30 is tried again and 5 - 30 < 0 breaks, returning 3 with _XP at 5.
        int _MaxRank = m_RankData.m_Ranks.Length;
        int _CurrentRank = 0;

        // A negative starting XP skips the loop and returns rank 0 with _XP unchanged.
        while (_XP >= 0)
        {
            if (_CurrentRank < _MaxRank)
            {
                if (_XP - m_RankData.m_Ranks[_CurrentRank].m_XP < 0)
                {
                    break;
                }
                _XP -= m_RankData.m_Ranks[_CurrentRank].m_XP;
            }
            else
            {
                if (_XP - m_RankData.m_Ranks[_MaxRank - 1].m_XP < 0)
                {
                    break;
                }
                _XP -= m_RankData.m_Ranks[_MaxRank - 1].m_XP;
            }

            _CurrentRank++;
        }

        return _CurrentRank;
    }

    public int DefineRankTeamB(int _RankTeamA)
    {
        // Integer Range excludes the max, so the result is A-1 or A, then clamped; for A = 0, -1
        // clamps to 0.
        int _RandomRank = UnityEngine.Random.Range(_RankTeamA - 1, _RankTeamA + 1);
        return Mathf.Clamp(_RandomRank, 0, m_RankData.m_Ranks.Length - 1);
    }
}
