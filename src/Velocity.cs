/*
 * Combines steered movement with a separate bump push into one displacement per frame.
 */
using UnityEngine;

public struct Velocity
{
    public float Speed;
    public float BumpSpeed;
    public Vector3 Direction;
    public Vector3 BumpDirection;

    public Velocity(float _Speed, float _BumpSpeed, Vector3 _Direction, Vector3 _BumpDirection)
    {
        Speed = _Speed;
        BumpSpeed = _BumpSpeed;
        Direction = _Direction;
        BumpDirection = _BumpDirection;
    }

    public Vector3 Value
    {
        // Because it is scaled by Time.deltaTime, Direction (1,0,0) with Speed 4, no bump and a
        // 0.02 s frame gives (0.08,0,0).
        get { return (Direction * Speed + BumpDirection * BumpSpeed) * Time.deltaTime; }
    }
}
