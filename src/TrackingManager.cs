/*
 * Sends match-result and equip-item events to the analytics service and logs their parameters to
 * the console. On Awake it subscribes to the FSM manager's phase changes. A SUCCESS or FAILURE
 * phase then sends one MatchWon or MatchLost event carrying the two team scores and their
 * difference.
 */
using System.Collections.Generic;
using UnityEngine;
using Managers;

public class TrackingManager : SingletonMB<TrackingManager>
{
    private GameManager m_GameManager;

    /// <summary>
    /// Static, so the match count keeps rising across instances within one run; it is not stored
    /// anywhere and starts again at 0 when the app restarts.
    /// </summary>
    private static int m_MatchIndex = 0;

    private void Awake()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;
        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.SUCCESS || _Gamephase == GamePhase.FAILURE)
        {
            TrackMatchResult(_Gamephase == GamePhase.SUCCESS ? "MatchWon" : "MatchLost");
        }
    }

    public void TrackMatchResult(string _EventName)
    {
        int humanScore = m_GameManager.ScoreTeamA;
        int iaScore = m_GameManager.ScoreTeamB;
        // Absolute score gap, e.g. 3 to 7 gives 4.
        int scoreDiff = Mathf.Max(humanScore, iaScore) - Mathf.Min(humanScore, iaScore);

        Debug.Log("TrackMatchResult -> [MatchIndex : " + m_MatchIndex + ", HumanScore : " + humanScore + ", IAScore : " + iaScore + ", ScoreDiff : " + scoreDiff + "]");

        Dictionary<string, object> args;
        Dictionary<string, object> d = new Dictionary<string, object>();
        d.Add("MatchIndex", m_MatchIndex);
        d.Add("HumanScore", humanScore);
        d.Add("IAScore", iaScore);
        d.Add("ScoreDiff", scoreDiff);
        args = d;

        DradenoSauce.TrackCustomEvent(_EventName, args);

        m_MatchIndex++;
    }
    
    public void TrackEquipItem(UnlockableData _Data)
    {
        Debug.Log("TrackEquipItem -> [Key : " + _Data.m_Key + "]");

        Dictionary<string, object> args;
        Dictionary<string, object> d = new Dictionary<string, object>();
        d.Add("Key", _Data.m_Key);
        args = d;

        DradenoSauce.TrackCustomEvent("EquipItem", args);
    }
}
