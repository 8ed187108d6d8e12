/*
 * Steers a player toward the opponent nearest the ball while keeping apart from surrounding
 * players. The direction is recomputed only when the UpdateDelayer, built with the configured
 * reaction time, runs its callback. Between those runs, the last stored direction is returned
 * unchanged, which makes the player react with a lag.
 */
using UnityEngine;
using System.Collections.Generic;

public class BumpNearestToBall : BehaviourState
{
    Ball        m_Ball;
    Player      m_Player;

    List< Player > m_OpponentPlayers;

    UpdateDelayer m_Delayer;

    public BumpNearestToBall( Player _Player,
                              List< Player > _OpponentPlayers, BumpNearestToBallCaracs _Caracs )
    {
        m_Delayer = new UpdateDelayer( _Caracs.m_ReactionTime );

        m_Ball      = SingletonMB< Ball >.Instance;
        m_Player    = _Player;

        m_OpponentPlayers = _OpponentPlayers;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update( () => 
        {
            var enemy = BehaviourMethods.GetNearestFromTarget( m_OpponentPlayers, m_Ball.transform );
            var dirSeparation = BehaviourMethods.SeparationDirection( m_Player );
            var dirValue = BehaviourMethods.PlayerMoveTowardsTarget( m_Player, enemy.transform );
            
            // The target and separation vectors are combined through AverageDirection, and the
            // result is cached on the delayer for later calls to return.
            m_Delayer.m_LastDirection = BehaviourMethods.AverageDirection( new Vector2[] { dirValue, dirSeparation } );
        } );

        return m_Delayer.m_LastDirection;
    }
}
