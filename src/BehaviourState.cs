using System.Collections.Generic;
using UnityEngine;

/// <summary> Main behaviour state abstract class to derive from to create new states </summary>
public abstract class BehaviourState
{
    /// <summary> Define direction for player depending on needed scenario </summary>
    public abstract Vector2 DefineDirection();


    protected List<Player> m_AllyPlayers;

    /// <summary> Default constructor </summary>
    protected BehaviourState() { }

    /// <summary> Allow set team when team Members are spawn </summary>
    public void SetAllyPlayers(List<Player> _AllyPlayers) { m_AllyPlayers = _AllyPlayers; }

    /// <summary> Return a BStateData containing attack , defend etc... BState </summary>
    public BState DefineBehaviourState(Team _PlayerTeam, Team _BallTeam, bool _IsHolder, BehaviourData _Data)
    {
        if (_BallTeam == Team.Neutral)
            return _Data.m_NeutralBehaviour;

        else if ( _BallTeam == _PlayerTeam )
        {
            return _IsHolder ? _Data.m_BallHolderBehaviour : _Data.m_SupportHolderBehaviour;
        }

        return _Data.m_DefenceBehaviour;
    }
}
