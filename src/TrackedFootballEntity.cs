/*
 * Serializable plain container for one entity's football match counters and its ball-possession
 * share and time; it holds no logic.
 */
using UnityEngine;

[System.Serializable]
public class TrackedFootballEntity
{
    public int m_Bumps;
    public int m_Dodges;
    public int m_LostBalls;
    public int m_Interceptions;
    public int m_Touchdowns;
    public float m_BallPossessionPercent;
    public float m_BallPossessionTime;
}
