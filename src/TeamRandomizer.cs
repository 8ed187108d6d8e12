/*
 * Gives each team a random AI behaviour and random character stats. The user-controlled player
 * always gets the fixed user stats. Each call draws again, so two calls for the same team can give
 * different results.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.Events;

public class TeamRandomizer : MonoBehaviour
{

  [SerializeField]
  private CharacterData m_UserCaracs;
  [SerializeField]
  private RandomTeam m_RandomTeamA;
  [SerializeField]
  private RandomTeam m_RandomTeamB;

  public BehaviourData DefineIABehaviour(Team _Team)
  {
    // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
    // Length - 1. Both arrays must be non-empty. Any team other than A draws from team B's set.
    return _Team == Team.A ? m_RandomTeamA.m_TeamBehaviours[UnityEngine.Random.Range(0, m_RandomTeamA.m_TeamBehaviours.Length)] : m_RandomTeamB.m_TeamBehaviours[UnityEngine.Random.Range(0, m_RandomTeamB.m_TeamBehaviours.Length)];
  }

  public CharacterData DefineCharacterData(Team _Team, PlayerType _PlayerType)
  {
    if (_PlayerType == PlayerType.User)
    {
      return m_UserCaracs;
    }
    else
    {
      return _Team == Team.A ? m_RandomTeamA.m_TeamCaracs[UnityEngine.Random.Range(0, m_RandomTeamA.m_TeamCaracs.Length)] : m_RandomTeamB.m_TeamCaracs[UnityEngine.Random.Range(0, m_RandomTeamB.m_TeamCaracs.Length)];
    }
  }
}
