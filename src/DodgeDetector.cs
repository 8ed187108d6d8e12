using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// While this player holds the ball, an opponent seen close in front and passed without contact is
/// a dodge.
/// </summary>
public class DodgeDetector : MonoBehaviour
{
    private const float c_SqrDetectionDistance = 900f;

    public UnityAction<Player> OnDodge = delegate { };

    private Player m_Player;
    private readonly List<Player> m_Facing = new List<Player>();

    private void Awake()
    {
        m_Player = GetComponent<Player>();
        GetComponent<PhysicBody>().OnBodyEnter += OnBodyEnter;
    }

    private void OnBodyEnter(PhysicBody _Other, CollisionData _CollisionData)
    {
        m_Facing.Remove(_Other.Player);
    }

    private void Update()
    {
        // Dodges count only while the match is in play, not while a touchdown is celebrated.
        if (!SingletonMB<Ball>.Instance.IsBallHolder(m_Player) || SingletonMB<FSMManager>.Instance.currentPhase != GamePhase.KICKOFF)
        {
            m_Facing.Clear();
            return;
        }

        List<Player> l_Close = BehaviourMethods.GetOpponentsWithinDistanceFromTarget(m_Player, c_SqrDetectionDistance);
        foreach (Player l_Opponent in BehaviourMethods.FilterFrontOpponents(l_Close, m_Player))
        {
            if (!m_Facing.Contains(l_Opponent))
            {
                m_Facing.Add(l_Opponent);
            }
        }

        foreach (Player l_Opponent in m_Facing.ToArray())
        {
            Vector3 l_ToOpponent = (l_Opponent.transform.position - transform.position).Flat();
            if (Vector3.Dot(transform.forward, l_ToOpponent) < 0f)
            {
                m_Facing.Remove(l_Opponent);
                OnDodge.Invoke(m_Player);
            }
        }
    }
}
