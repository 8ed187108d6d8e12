/*
 * Computer steering behaviours: each state's DefineDirection returns a 2D move direction for its
 * player, built from BehaviourMethods helpers and the scene's Ball singleton. StraightToBall,
 * PredictRushBallHolder and DodgeNearestToSelf build their delayer with the reaction time from
 * their tuning. They recompute only inside the delayer's callback and otherwise return the cached
 * m_LastDirection, so the player keeps its last heading between recomputations.
 * StraightToTouchdown and OrbitBallHolder recompute on every call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs straight at the ball.
/// </summary>
public class StraightToBall : BehaviourState
{
    Ball m_Ball;
    Player m_Player;
    UpdateDelayer m_Delayer;

    public StraightToBall(Player _Player, StraightToBallCarac _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() => m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, m_Ball.transform));
        return m_Delayer.m_LastDirection;
    }
}

/// <summary>
/// Runs straight to the opponents' end zone.
/// </summary>
public class StraightToTouchdown : BehaviourState
{
    Ball m_Ball;
    Player m_Player;

    public StraightToTouchdown(Player _Player)
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        return BehaviourMethods.PlayerMoveTowardsTarget(m_Player, BehaviourMethods.GetNearestTouchdownPosition(m_Player, m_Ball));
    }
}

/// <summary>
/// Runs to where the ball holder will be, as a shot aimed at a moving target.
/// </summary>
public class PredictRushBallHolder : BehaviourState
{
    Ball m_Ball;
    Player m_Player;
    UpdateDelayer m_Delayer;

    public PredictRushBallHolder(Player _Player, PredictRushBallHolderCaracs _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            Player l_Holder = m_Ball.Holder;
            // A loose ball has no holder, so the player falls back to chasing the ball itself.
            if (l_Holder == null)
            {
                m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, m_Ball.transform);
                return;
            }
            PhysicBody l_HolderBody = l_Holder.m_MoveSystem.m_PhysicBody;
            // The target is the intercept computed from this player's position, zero velocity and
            // maximum speed, against the holder's position and a velocity taken as its facing
            // direction times its current speed.
            Vector3 l_Intercept = Trajectory.FirstOrderIntercept(m_Player.transform.position, Vector3.zero, m_Player.m_MoveSystem.m_PhysicBody.MaxSpeed,
                                                                 l_Holder.transform.position, l_Holder.transform.forward * l_HolderBody.Speed);
            m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, l_Intercept);
        });
        return m_Delayer.m_LastDirection;
    }
}

/// <summary>
/// Carries the ball to the end zone, turning away from the nearest opponent in front.
/// </summary>
public class DodgeNearestToSelf : BehaviourState
{
    Ball m_Ball;
    Player m_Player;
    UpdateDelayer m_Delayer;
    float m_SqrDetectionDistance;

    public DodgeNearestToSelf(Player _Player, DodgeNearestToSelfCaracs _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        m_SqrDetectionDistance = _Caracs.m_SqrDetectionDistance;
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            Vector2 l_ToTouchdown = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, BehaviourMethods.GetNearestTouchdownPosition(m_Player, m_Ball));
            // Opponents within the squared detection distance (2500 by default, that is 50 units),
            // passed through FilterFrontOpponents. With none left, the player heads straight for
            // the end zone.
            List<Player> l_Front = BehaviourMethods.FilterFrontOpponents(BehaviourMethods.GetOpponentsWithinDistanceFromTarget(m_Player, m_SqrDetectionDistance), m_Player);
            if (l_Front.Count == 0)
            {
                m_Delayer.m_LastDirection = l_ToTouchdown;
                return;
            }
            Player l_Nearest = BehaviourMethods.GetNearestFromTarget(l_Front, m_Player.transform);
            Vector2 l_Avoid = BehaviourMethods.PlayerAvoidTarget(m_Player, l_Nearest.transform);
            // The blend of the end-zone heading and the avoiding heading is normalized to unit
            // length.
            m_Delayer.m_LastDirection = BehaviourMethods.AverageDirection(new Vector2[] { l_ToTouchdown, l_Avoid }).normalized;
        });
        return m_Delayer.m_LastDirection;
    }
}

/// <summary>
/// Keeps between the ball holder and the nearest opponent, as a shield around the holder.
/// </summary>
public class OrbitBallHolder : BehaviourState
{
    const float c_OrbitRadius = 40f;

    Ball m_Ball;
    Player m_Player;
    /// <summary>
    /// The list is kept by reference, so opponents the caller adds or removes later are seen here.
    /// </summary>
    List<Player> m_Opponents;

    public OrbitBallHolder(Player _Player, List<Player> _Opponents)
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
        m_Opponents = _Opponents;
    }

    public override Vector2 DefineDirection()
    {
        Player l_Holder = m_Ball.Holder;
        // With no holder or no opponent there is nothing to guard, so only SeparationDirection is
        // followed.
        if (l_Holder == null || m_Opponents.Count == 0)
        {
            return BehaviourMethods.SeparationDirection(m_Player);
        }
        Player l_Threat = BehaviourMethods.GetNearestFromTarget(m_Opponents, l_Holder.transform);
        // The guard point lies on the flattened line from holder to threat, c_OrbitRadius from the
        // holder. Example: holder at (0,0,0) and threat at (30,0,40) give direction (0.6,0,0.8);
        // times 40 this puts the guard point at (24,0,32).
        Vector3 l_Guard = l_Holder.transform.position + (l_Threat.transform.position - l_Holder.transform.position).Flat().normalized * c_OrbitRadius;
        Vector2 l_ToGuard = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, l_Guard);
        // Blended with SeparationDirection and, unlike DodgeNearestToSelf, not normalized.
        return BehaviourMethods.AverageDirection(new Vector2[] { l_ToGuard, BehaviourMethods.SeparationDirection(m_Player) });
    }
}
