using UnityEngine;

/// <summary>
/// One body's view of a contact: itself, the other one, where and how hard.
/// </summary>
public struct CollisionData
{
    public PlayerDataBuffer ThisPlayer;
    public PlayerDataBuffer CollidedPlayer;
    public Vector3 CollisionPoint;
    public Vector3 VelocityPostCollision;
    public bool IsAllyCollision;
    public bool IsHumanCollision;
}

/// <summary>
/// A body as it was at the moment of a contact.
/// </summary>
public struct PlayerDataBuffer
{
    public Vector3 Position;
    public MoveState State;
    public Velocity Velocity;
    public bool IsPlayerAttacking;
    public bool IsBallHolder;
}
