using System.Linq;
using UnityEngine;

public static class Physic
{
	/// <summary>
    /// Create a new Collision Data from a collision
    /// </summary>
    /// <returns>
    /// Return a usable Collision Data.
    /// </returns>
    public static CollisionData CreateCollisionData(PhysicBody _This, PhysicBody _Collided, Vector3 _CollisionPoint, Vector3 _VelocityPostCollision)
    {
        CollisionData collisionData = new CollisionData()
        {
            ThisPlayer = SavePlayerData(_This, _CollisionPoint),
            CollidedPlayer = SavePlayerData(_Collided, _CollisionPoint),

            CollisionPoint = _CollisionPoint,
            VelocityPostCollision = _VelocityPostCollision,

            IsAllyCollision = _This.Player.Team == _Collided.Player.Team,
            IsHumanCollision = _This.Player.PlayerType != PlayerType.IA ||
                               _Collided.Player.PlayerType != PlayerType.IA,
        };

        return collisionData;
    }

    /// <summary>
    /// Save the PhysicBody info
    /// </summary>
    /// <param name="_Body">
    /// The body which must be saved.
    /// </param>
    /// <param name="_CollisionPoint">
    /// The collision point is used to know if the player receives the collision or not.
    /// </param>
    /// <returns>
    /// Return all information usefull from the body.
    /// </returns>
    private static PlayerDataBuffer SavePlayerData(PhysicBody _Body, Vector3 _CollisionPoint)
    {
        PlayerDataBuffer playerData = new PlayerDataBuffer()
        {
            Position = _Body.transform.position,
            State = _Body.State,
            Velocity = new Velocity(_Body.Speed, _Body.BumpSpeed, _Body.Direction, _Body.BumpDirection),
            IsPlayerAttacking = IsFrontCollision(_CollisionPoint, _Body),
            IsBallHolder = _Body.BallHolder,
        };

        return playerData;
    }

    /// <summary>
    /// Is player attacking ?
    /// </summary>
    /// <param name="_CollisionPoint">
    /// The collision point is used to know if the player receives the collision or not.
    /// </param>
    /// <param name="_Player">
    /// Player which collides
    /// </param>
    /// <returns>
    /// Return wheither or not the _Player is attacking or not ?
    /// </returns>
    private static bool IsFrontCollision(Vector3 _CollisionPoint, PhysicBody _Player)
    {
        // Heights are flattened so only the horizontal direction counts.
        var directionCollider = (_CollisionPoint.Flat() - _Player.transform.position.Flat()).normalized;
        // Dot of two unit vectors is a cosine, not an angle in degrees.
        float angle = Vector3.Dot(_Player.transform.forward, directionCollider);
		
        // Above -0.5 means within about 120 degrees either side of forward, so anything except a
        // hit from behind counts as attacking.
        return (angle > -0.5f);
    }

    /// <summary>
    /// Move the specified _Body.
    /// </summary>
    /// <param name="_Body">Bodyy.</param>
    public static void Move(PhysicBody _Body)
    {
        if (!_Body.MovementActive) return;

        Accelerate(_Body);

        if (_Body.State == MoveState.Bumped)
        {
            // Bumped bodies slide only along the bump direction; their forward speed is ignored.
            _Body.transform.Translate(_Body.BumpDirection * _Body.BumpSpeed * Time.deltaTime, Space.World);
        }
        else
        {
            // Velocity already includes deltaTime, so it is not scaled again here.
            _Body.transform.Translate(_Body.Velocity, Space.World);
        }
    }

    /// <summary>
    /// Accelerate the specified _Body.
    /// </summary>
    /// <param name="_Body">Body to accelerate/decelerate</param>
    private static void Accelerate(PhysicBody _Body)
    {
        bool accelerate = _Body.Speed < _Body.DesiredSpeed;
        // Acceleration drives speeding up and Deceleration drives slowing down.
        float actionMul = accelerate ? _Body.Acceleration : _Body.Deceleration;
        // Below 10 while slowing, speed snaps to zero before the lerp, so bodies stop rather than
        // creep.
        if (!accelerate && _Body.Speed < 10)
        {
            _Body.Speed = 0;
        }
        // Lerp factor above 1 per frame is clamped, making the speed reach its target at once.
        _Body.Speed = Mathf.Lerp(_Body.Speed, _Body.DesiredSpeed, actionMul * Time.deltaTime);
    }

    /// <summary>
    /// Rotate the specified _Body.
    /// </summary>
    /// <param name="_Body">Body to rotate</param>
    public static void Rotate(PhysicBody _Body)
    {
        if (!_Body.RotationActive) return;

        // Higher AngularSpeed turns faster; the lerped vector is not normalized, which
        // LookRotation tolerates.
        Vector3 newDirection = Vector3.Lerp(_Body.Direction, _Body.DesiredDirection, Time.deltaTime * _Body.AngularSpeed);
        // Skips rotation when already facing the target, avoiding a zero-vector LookRotation.
        if (_Body.DesiredDirection != _Body.Direction)
            _Body.transform.rotation = Quaternion.LookRotation(newDirection, Vector3.up);
    }
}
