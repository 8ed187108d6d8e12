/*
 * Keeps one player's match statistics by listening to the Ball, its MoveSystem and its
 * DodgeDetector. Yards come in pairs of events. When the player gains the ball, its yard position
 * is stored. When the player loses the ball or scores, the gain toward the opponents is added.
 * Awake needs Player.m_MoveSystem already set, which MoveSystem's Awake does.
 */
using UnityEngine;

[System.Serializable]
public class StatsInfo
{
    public int m_TouchDown;
    public int m_Tackle;
    public float m_Yards;
    public int m_Dodge;
}

/// <summary>
/// Counts the human's match: touchdowns, won tackles, yards gained while holding the ball, dodges.
/// </summary>
public class StatsRecorder : MonoBehaviour
{
    public StatsInfo m_Stats = new StatsInfo();

    private Player m_Player;
    private Ball m_Ball;
    private bool m_IsHolding;
    private float m_PickUpYard;

    private void Awake()
    {
        m_Player = GetComponent<Player>();
        m_Ball = SingletonMB<Ball>.Instance;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
        m_Ball.OnTouchDown += OnTouchDown;
        m_Player.m_MoveSystem.OnBumpEnemy += OnBumpEnemy;
        GetComponent<DodgeDetector>().OnDodge += OnDodge;
    }

    private void OnDestroy()
    {
        if (m_Ball)
        {
            m_Ball.OnBallHolderChange -= OnBallHolderChange;
            m_Ball.OnTouchDown -= OnTouchDown;
        }
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        // m_IsHolding prevents counting the same carry twice, for example after a touchdown has
        // already added its yards.
        if (_LastHolder == m_Player && m_IsHolding)
        {
            AddYards(_YardPosition);
        }
        if (_Holder == m_Player)
        {
            m_IsHolding = true;
            m_PickUpYard = _YardPosition;
        }
    }

    private void OnTouchDown(Team _Team, Player _Scorer)
    {
        if (_Scorer != m_Player)
        {
            return;
        }
        m_Stats.m_TouchDown++;
        if (m_IsHolding)
        {
            // Scoring while holding closes the carry at the ball's current yard position.
            AddYards(m_Ball.BallYardPosition);
        }
    }

    /// <summary>
    /// Team A runs toward +z, where the yard position grows; ground lost counts nothing.
    /// </summary>
    private void AddYards(float _YardPosition)
    {
        // Team B picking up at 40 and dropping at 25 gains 15; ending at 45 instead adds 0.
        float l_Gained = m_Player.Team == Team.A ? _YardPosition - m_PickUpYard : m_PickUpYard - _YardPosition;
        m_Stats.m_Yards += Mathf.Max(0f, l_Gained);
        m_IsHolding = false;
    }

    private void OnBumpEnemy(Player _Player)
    {
        m_Stats.m_Tackle++;
    }

    private void OnDodge(Player _Dodger)
    {
        m_Stats.m_Dodge++;
    }
}
