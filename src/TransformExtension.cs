/*
 * Extension helpers on Transform for resetting it, changing selected world-position axes, getting
 * unit directions to a target and projecting the position onto the XZ plane.
 */
using UnityEngine;

public static class TransformExtension
{
    public static void ResetTransform(this Transform _Transform)
    {
        // Position is reset in world space, while rotation and scale are reset locally.
        _Transform.position = Vector3.zero;
        _Transform.localRotation = Quaternion.identity;
        _Transform.localScale = new Vector3(1, 1, 1);
    }

    public static Vector3 SetPosition(this Transform _Transform, float? x = null, float? y = null, float? z = null)
    {
        // Each null argument keeps the current world coordinate, so SetPosition(y: 0) only moves
        // the object to height zero.
        _Transform.position = new Vector3(x == null ? _Transform.position.x : (float)x,
                                          y == null ? _Transform.position.y : (float)y,
                                          z == null ? _Transform.position.z : (float)z);
        return _Transform.position;
    }

    public static Vector3 Direction(this Transform _Origine, Transform _Destination)
    {
        return (_Destination.position - _Origine.position).normalized;
    }

    public static Vector3 Direction(this Transform _Origine, Vector3 _Destination)
    {
        return (_Destination - _Origine.position).normalized;
    }

    public static Vector2 FlatPosition(this Transform _Origine)
    {
        return new Vector2(_Origine.transform.position.x, _Origine.transform.position.z);
    }
}
