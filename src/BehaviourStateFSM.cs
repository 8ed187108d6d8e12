/*
 * Holds one behaviour object per BState key for an AI-driven player and tracks which one is
 * current. Initialize must run once per player before the table is used. It looks up the player's
 * own team and the opposing team through PlayerManager. It then replaces the null slots with
 * behaviours built from the player, the enemy list and the tuning in BehaviourCaracsData, and
 * hands the ally list to every entry. Assigning State raises OnStateChanged only when a different
 * object is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

public class BehaviourStateFSM
{
    /// <summary>
    /// Every key except StandBy starts null, so any code reading these entries before Initialize
    /// gets null.
    /// </summary>
    public Dictionary< BState, BehaviourState > States = new Dictionary < BState , BehaviourState >()
    {
        { BState.StandBy, new StandBy() },
        { BState.BumpNearestToBall, null },
        { BState.PredictRushBallHolder, null },
        { BState.DodgeNearestToSelf, null },
        { BState.StraightToTouchdown, null },
        { BState.StraightToBall, null },
        { BState.DefendTouchDown, null },
        { BState.DefendBallHolder, null },
        { BState.OrbitingBallHolder, null }
    };
    /// <summary>
    /// Starts as an empty lambda so the Invoke in the State setter works even when nobody has
    /// subscribed.
    /// </summary>
    public UnityAction< BehaviourState > OnStateChanged = ( BehaviourState _MoveState ) => { };

    public void Initialize( Player _Player, BehaviourCaracsData _CaracsData )
    {
        var playerManager   = SingletonMB< PlayerManager >.Instance;
        var playerList      = playerManager.GetPlayersFrom( _Player.Team );
        // The opposing team is whichever of A and B the player is not; any other Team value maps
        // to Team.A.
        var enemyList       = playerManager.GetPlayersFrom( _Player.Team == Team.A ? Team.B : Team.A );

        States[ BState.BumpNearestToBall]       = new BumpNearestToBall( _Player, enemyList, _CaracsData.m_BumpNearestToBall );
        States[ BState.PredictRushBallHolder]   = new PredictRushBallHolder( _Player, _CaracsData.m_PredictRushBallHolder );
        States[ BState.DodgeNearestToSelf]      = new DodgeNearestToSelf( _Player, _CaracsData.m_DodgeNearestToSelf );
        States[ BState.StraightToBall]          = new StraightToBall( _Player, _CaracsData.m_StraightToBall );
        States[ BState.StraightToTouchdown]     = new StraightToTouchdown( _Player );
        States[ BState.DefendTouchDown]         = new DefendTouchDown( _Player, _CaracsData.m_DefendTouchDown );
        States[ BState.DefendBallHolder  ]      = new DefendBallHolder( _Player );
        States[ BState.OrbitingBallHolder  ]    = new OrbitBallHolder( _Player, enemyList );

        // Runs only after every slot is filled, so StandBy and the eight new behaviours all
        // receive the same ally list.
        for( int i = 0; i < States.Count; i++ )
            States.ElementAt( i ).Value.SetAllyPlayers( playerList );
    }

    /// <summary>
    /// A separate StandBy instance from the one stored in States.
    /// </summary>
    BehaviourState m_CurrentState = new StandBy();
    public BehaviourState State
    {
        set
        {
            // The event fires before the field is updated, so a handler reading State still sees
            // the previous behaviour.
            if( value != m_CurrentState )
                OnStateChanged.Invoke( value );
            
            m_CurrentState = value;
        }
        get { return m_CurrentState; }
    }
}
