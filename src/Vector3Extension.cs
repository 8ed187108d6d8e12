/*
 * Vector helpers that give unit directions between points and drop height.
 */
using UnityEngine;

public static class Vector3Extension
{
    public static Vector3 Direction(this Vector3 _Origine, Vector3 _Destination)
    {
        // If the two points are the same, the result is a zero vector.
        return (_Destination - _Origine).normalized;
    }

    public static Vector3 Direction(this Vector3 _Origine, Transform _Destination)
    {
        return (_Destination.position - _Origine).normalized;
    }

    /// <summary>
    /// The vector is passed by value, so setting y here leaves the caller's vector unchanged.
    /// </summary>
    public static Vector3 Flat(this Vector3 _Origine)
    {
        _Origine.y = 0f;
        return _Origine;
    }
}
