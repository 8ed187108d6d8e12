using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

/// <summary> Static class containing usefull methods for BehaviourStates </summary>
public static class BehaviourMethods
{
    /// <summary> Convert Vector3 into Vector2 by z =&gt; y </summary>
    public static Vector2 ToVector2(this Vector3 _Origin)
    {
        return new Vector2(_Origin.x, _Origin.z);
    }

    /// <summary> Get the nearest player from the target </summary>
    public static Player GetNearestFromTarget(IEnumerable<Player> _Players, Transform _Target)
    {
        List<Player> _SortedPlayers;

        _SortedPlayers = _Players.OrderBy(x => x.SqrtDistanceFrom(_Target)).ToList();

        // Throws on an empty sequence; callers must pass at least one player.
        return _SortedPlayers[0];
    }

    /// <summary> Get the nearest player from the target </summary>
    public static Player GetNearestFromTarget(IEnumerable<Player> _Players, Vector3 _TargetPosition)
    {
        List<Player> _SortedPlayers;

        _SortedPlayers = _Players.OrderBy(x => x.SqrtDistanceFrom(_TargetPosition)).ToList();

        return _SortedPlayers[0];
    }
    
    public static List<Player> GetPlayersWithinDistanceFromTarget(Transform _Target, float _SqrtDistance, Transform _ToIgnore)
    {
        // Shared static buffers: the returned list is reused and is overwritten by the next call.
        if (s_SearchBuffer == null) { s_SearchBuffer = new List<GameObject>(); } else { s_SearchBuffer.Clear(); }
        if (s_Players == null) { s_Players = new List<Player>(); } else { s_Players.Clear(); }

        // Quick presence check avoids the full search when nothing is in range.
        if (!SingletonMB<MapManager>.Instance.IsEntityPresent(_ToIgnore.gameObject, _Target.position, _SqrtDistance,-1))
        {
            return s_Players;
        }

        SingletonMB<MapManager>.Instance.FindEntities(_ToIgnore.gameObject, _Target.position, _SqrtDistance, ref s_SearchBuffer, -1);
        for (int _I = 0; _I < s_SearchBuffer.Count; _I++)
        {
            // Each found entity is assumed to carry a Player; otherwise null is added.
            s_Players.Add(s_SearchBuffer[_I].GetComponent<Player>());
        }
        return s_Players;
    }

    /// <summary> Get players within defined distance </summary>
    public static List<Player> GetPlayersWithinDistanceFromTarget( List<Player> _OpponentPlayers, Transform _Target, float _SqrtDistance)
    {
        // Distance is compared squared, so pass the radius squared: 10 units becomes 100.
        return _OpponentPlayers.FindAll(x => x.SqrtDistanceFrom(_Target) < _SqrtDistance);
    }
    
    /// <summary> Get players within defined distance </summary>
    public static List<Player> GetOpponentsWithinDistanceFromTarget( Player _Player, float _SqDetectionDistance)
    {
        List<Player> _AllPlayers = GetPlayersWithinDistanceFromTarget(_Player.transform, _SqDetectionDistance, _Player.transform);
        return RemovePlayersFromTeam(_Player.Team, _AllPlayers);
    }

    /// <summary> Get players within defined distance </summary>
    public static List<Player> GetAlliesWithinDistanceFromTarget( Player _Player, float _SqDetectionDistance)
    {
        List<Player> _AllPlayers = GetPlayersWithinDistanceFromTarget(_Player.transform, _SqDetectionDistance, _Player.transform);
        // RemovePlayersFromTeam keeps the opposite of its argument, so passing the other team
        // keeps allies.
        Team _SelfTeam = _Player.Team == Team.A ? Team.B : Team.A;
        return RemovePlayersFromTeam(_SelfTeam, _AllPlayers);
    }

    /// <summary> Get touchdown position straight ahead of the player, beyond the base line </summary>
    public static Vector3 GetNearestTouchdownPosition( Player _Player, Ball _Ball)
    {
        float _ExtraZPosition = 25;
        // Target is 25 units past the end line, so a runner never stops short of scoring.
        float _TouchDownPositionZ = _Player.Team != Team.A ? -_Ball.m_PitchSizeZ - _ExtraZPosition : _Ball.m_PitchSizeZ + _ExtraZPosition;

        return new Vector3(_Player.transform.position.x, 0, _TouchDownPositionZ);
    }

    /// <summary> Set the direction to the target </summary>
    public static Vector2 PlayerMoveTowardsTarget(Player _Player, Transform _Target)
    {
        Vector3 _Direction = (_Target.transform.position.Flat() - _Player.transform.position.Flat()).normalized;
        return _Direction.ToVector2();
    }
    /// <summary> Set the direction to the target </summary>
    public static Vector2 PlayerMoveTowardsTarget(Player _Player, Vector3 _Target)
    {
        Vector3 _Direction = (_Target.Flat() - _Player.transform.position.Flat()).normalized;
        return _Direction.ToVector2();
    }

    /// <summary> Set direction opposed to target </summary>
    public static Vector2 PlayerAvoidTarget(Player _Player, Transform _Target)
    {
        Vector3 _Direction = (_Player.transform.position.Flat() - _Target.position.Flat()).normalized;
        return _Direction.ToVector2();
    }

    /// <summary> Set direction opposed to target </summary>
    public static Vector2 PlayerAvoidTarget(Player _Player, Vector3 _Target)
    {
        Vector3 _Direction = (_Player.transform.position.Flat() - _Target.Flat()).normalized;
        return _Direction.ToVector2();
    }

    /// <summary> Compute direction to help flocking </summary>
    public static Vector2 SeparationDirection( Player _Player )
    {
        Vector2 _ReturnedDirection = Vector2.zero;

        // 200 is a squared distance, about 14 units.
        List<Player> _ClosePlayers = GetAlliesWithinDistanceFromTarget(_Player, 200f);

        // Compute full OPPOSITE direction between player and close allies
        for (int _I = _ClosePlayers.Count -1; _I >= 0; _I--)
        {
            _ReturnedDirection += PlayerAvoidTarget(_Player, _ClosePlayers[_I].transform);
        }

        // Compute average direction of all directions
        if (_ClosePlayers.Count > 0)
        {
            // Averaged over allies, so the result can be shorter than one unit or zero.
            _ReturnedDirection /= _ClosePlayers.Count;
        }

        return _ReturnedDirection;
    }

    /// <summary> Return vector2 by computing average of all directions </summary>
    public static Vector2 AverageDirection( Vector2[] _Directions)
    {
        Vector2 _ReturnedDirection = Vector2.zero;

        for (int _I = _Directions.Length - 1; _I >= 0; _I--)
        {
            _ReturnedDirection += _Directions[_I];
        }

        // Empty array divides by zero and gives NaN components.
        return _ReturnedDirection/ _Directions.Length;
    }

    /// <summary> Return all the players who are not in the right team </summary>
    public static List<Player> RemovePlayersFromTeam( Team _Team, List<Player> _Players)
    {
        // Neutral counts as A here, so a Neutral argument keeps Team B.
        Team _OppositeTeam = _Team == Team.A ? Team.B : Team.A;
        return _Players.FindAll(x => x.Team == _OppositeTeam);
    }

    /// <summary> Used to filter list of players to enemy in front of player </summary>
    public static List<Player> FilterFrontOpponents(List<Player> _Players, Player _Target)
    {
        List<Player> _Ret = new List<Player>();

        for (int _I = 0; _I < _Players.Count; _I++)
        {
            Vector3 _Direction = (_Players[_I].transform.position.Flat() - _Target.transform.position.Flat()).normalized;
            float _Dot = Vector3.Dot( _Target.transform.forward, _Direction);

            // Dot above zero keeps players less than 90 degrees from the target's facing.
            if (_Dot > 0)
            {
                _Ret.Add(_Players[_I]);
            }
        }
        return _Ret;

    }
    
    private static List<GameObject> s_SearchBuffer;
    private static List<Player> s_Players;
}
