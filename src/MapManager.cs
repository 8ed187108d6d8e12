/*
 * Answers proximity queries by scanning PlayerManager's players one by one rather than through
 * physics. A player counts when it exists, is active in the hierarchy, is not the ignored object,
 * and lies within the squared distance of the point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers which active players stand within a squared distance of a point.
/// </summary>
public class MapManager : SingletonMB<MapManager>
{
    /// <summary>
    /// Stops at the first player found in range.
    /// </summary>
    public bool IsEntityPresent(GameObject _Ignored, Vector3 _Position, float _SqrDistance, int _Layer = -1)
    {
        foreach (Player l_Player in SingletonMB<PlayerManager>.Instance.GetPlayers())
        {
            if (IsInRange(l_Player, _Ignored, _Position, _SqrDistance))
            {
                return true;
            }
        }
        return false;
    }

    public void FindEntities(GameObject _Ignored, Vector3 _Position, float _SqrDistance, ref List<GameObject> _Entities, int _Layer = -1)
    {
        // The list is cleared first, so it holds only this query's players and one list can be
        // reused across calls.
        _Entities.Clear();
        foreach (Player l_Player in SingletonMB<PlayerManager>.Instance.GetPlayers())
        {
            if (IsInRange(l_Player, _Ignored, _Position, _SqrDistance))
            {
                _Entities.Add(l_Player.gameObject);
            }
        }
    }

    private bool IsInRange(Player _Player, GameObject _Ignored, Vector3 _Position, float _SqrDistance)
    {
        // Squared lengths are compared, so the caller passes the radius squared: a radius of 3 is
        // passed as 9.
        return _Player && _Player.gameObject.activeInHierarchy && _Player.gameObject != _Ignored && _Player.SqrtDistanceFrom(_Position) <= _SqrDistance;
    }
}
