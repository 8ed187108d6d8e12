/*
 * Picks the AI opponent for each match from an easy or a hard list of team assets and moves up or
 * down that list between matches. Awake caches the singletons, works out the player's rank from XP
 * and listens for touchdowns to remember which team scored last. DefineTeam copies the match
 * progress into ScoreA and ScoreB and then calls DefineIAProgress, which reads those copies
 * together with the last scorer. DefineIAProgress therefore works on the scores from the latest
 * DefineTeam call, not on live scores.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.Events;
using DG.Tweening;

public class TeamGenerator : MonoBehaviour
{
  [SerializeField]
  private int m_PlayerRank;
  [SerializeField]
  private int m_ChampionRank;
  [SerializeField]
  private int ScoreA;
  [SerializeField]
  private int ScoreB;
  private Team m_LastTouchdownScorer;
  private Ball m_Ball;
  private Managers.GameManager m_GameManager;
  private RankingManager m_RankingManager;
  private PlayerData[] m_PlayerDatas;
  [SerializeField]
  private TeamData[] m_OpponentTeamsEasy;
  [SerializeField]
  private TeamData[] m_OpponentTeamsHard;
  [SerializeField]
  private TeamData m_CurrentOpponent;
  [SerializeField]
  private int m_CurrentOpponentIndex;

  private void Awake()
  {
    m_PlayerDatas = Resources.LoadAll("IA/PlayerDatas", typeof(PlayerData)).Cast<PlayerData>().ToArray();
    m_GameManager = Managers.GameManager.Instance;
    m_RankingManager = RankingManager.Instance;
    m_Ball = Ball.Instance;

    // The player's rank and the top rank index are read once here, so XP gained while this object
    // exists does not change where the first opponent is placed.
    m_PlayerRank = m_RankingManager.Rank(m_RankingManager.XP).Rank;
    m_ChampionRank = m_RankingManager.m_RankData.m_Ranks.Length - 1;
    m_Ball.OnTouchDown += OnTouchDown;
  }

  private void OnTouchDown(Team _Team, Player _Scorer)
  {
    m_LastTouchdownScorer = _Team;
  }

  public TeamData DefineTeam(bool _IsEasy)
  {
    TeamData[] Datas = _IsEasy ? m_OpponentTeamsEasy : m_OpponentTeamsHard;
    m_GameManager.GetGameProgress(out ScoreA, out ScoreB);
    // If an opponent has already been assigned, even one set in the Inspector, the rank-based
    // starting point is skipped and only a one-step adjustment is made.
    if (m_CurrentOpponent == null)
    {
      //Premier match -> Index correspondant au rank du joueur
      m_CurrentOpponentIndex = Mathf.FloorToInt(m_PlayerRank * (float)Datas.Length / m_ChampionRank);
    }
    else
    {
      // A target difference of 1 means the difficulty stays the same only when ScoreA - ScoreB is
      // exactly 1.
      IAProgress _IAProgress = DefineIAProgress(1);
      switch (_IAProgress)
      {
        case IAProgress.Harder:
          m_CurrentOpponentIndex++;
          break;
        case IAProgress.Easier:
          m_CurrentOpponentIndex--;
          break;
        default: break;
      }
    }


    // The clamp keeps steps past either end of the list inside the range. It also keeps the index
    // valid if the other difficulty list is shorter.
    m_CurrentOpponentIndex = Mathf.Clamp(m_CurrentOpponentIndex, 0, Datas.Length - 1);

    m_CurrentOpponent = Datas[m_CurrentOpponentIndex];
    Dradeno.LevelViews.ProgressionView.Instance.DisplayDebugInfo(m_CurrentOpponent);

    return Datas[m_CurrentOpponentIndex];
  }

  public IAProgress DefineIAProgress(int _ScoreDifTargeted)
  {
    // For example, ScoreA 3 and ScoreB 1 give a difference of 2. With a target of 1 the result is
    // Harder, unless team B scored last, which gives Same.
    int ScoreDif = ScoreA - ScoreB;

    if (ScoreDif > _ScoreDifTargeted)
    {
      //Le joueur est en retard
      if (m_LastTouchdownScorer == Team.B)
      {
        return IAProgress.Same;
      }
      else
      {
        return IAProgress.Harder;
      }
    }
    else if (ScoreDif < _ScoreDifTargeted)
    {
      //Le joueur est en avance
      if (m_LastTouchdownScorer == Team.A)
      {
        return IAProgress.Same;
      }
      else
      {
        return IAProgress.Easier;
      }
    }
    else
    {
      //Le joueur n'est ni en avance ni en retard            
      return m_LastTouchdownScorer == Team.B ? IAProgress.Easier : IAProgress.Same;
    }
  }
}
