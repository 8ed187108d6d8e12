using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SphereCollider))]
public class PhysicBody : MonoBehaviour
{
    public enum ECollisionType
    {
        NORMAL,
        EXPLOSION
    }

    private Player m_Player;
    private SphereCollider m_Collider;
    private MapManager m_MapManager;
	private Ball m_Ball;
    private List<GameObject> m_MapBuffer;

    [SerializeField] bool m_BallHolder;

    #region CaracVariables
    [Header("Collision")]
    [SerializeField] private LayerMask m_CollisionLayer;
    [SerializeField] private bool m_CollisionActive;
    [SerializeField] private bool m_MovementActive;
    [SerializeField] private bool m_RotationActive;

    [Header("Movement")]
    [SerializeField] private Vector3 m_Velocity;
    [SerializeField] private float m_Speed;
    [SerializeField] private float m_DesiredSpeed;
    [SerializeField] private float m_AngularSpeed;
    [SerializeField] private float m_Acceleration;
    [SerializeField] private float m_Deceleration;
    [SerializeField] private Vector3 m_Direction, m_DesiredDirection;
    [SerializeField] private Vector3 m_BumpDirection;
    [SerializeField] private float m_BumpSpeed;

    [Header("Limits")]
    [SerializeField] private float m_MinSpeed;
    [SerializeField] private float m_MinAngularSpeed;
    [SerializeField] private float m_MaxSpeed;
    [SerializeField] private float m_MaxAngularSpeed;
    [SerializeField] private float m_OverallMaxSpeed;

    [Header("Bump Strength")]
    [SerializeField] private float m_LightBumpStregth;
    [SerializeField] private float m_StrongBumpStregth;
    #endregion

    private MovementCaracData m_MoveCaracs;

    // ----------------------------
    // Properties
    // ----------------------------
    #region Accessor
    public MoveState State { get { return m_Player.State; } set { m_Player.State = value; } }
    public Player Player { get { return m_Player; } set { m_Player = value; } }
    /// <summary>
    /// Queries the ball every read and caches the answer in the serialized field for inspector
    /// display.
    /// </summary>
    public bool BallHolder { get { m_BallHolder = SingletonMB<Ball>.Instance.IsBallHolder(m_Player); return m_BallHolder; } }
    /// <summary>
    /// Setting always fires the change event, even when the value is unchanged.
    /// </summary>
    public bool MovementActive { get { return m_MovementActive; } set { m_MovementActive = value; OnMovementActiveChange.Invoke(value); } }
    public bool RotationActive { get { return m_RotationActive; } set { m_RotationActive = value; } }
    public bool CollisionActive { get { return m_CollisionActive; } set { m_CollisionActive = value; } }
    /// <summary>
    /// Recomputed and cached on each read; collision detection uses the cached value from the last
    /// read, so the previous frame's movement sets its reach.
    /// </summary>
    public Vector3 Velocity { get { m_Velocity = (transform.forward * Speed + BumpDirection * BumpSpeed) * Time.deltaTime; return m_Velocity; } }
    public float Speed { get { return m_Speed; } set { m_Speed = value; } }
    /// <summary>
    /// The desired speed is always kept between MinSpeed and MaxSpeed.
    /// </summary>
    public float DesiredSpeed { get { return m_DesiredSpeed; } set { m_DesiredSpeed = Mathf.Clamp(value, MinSpeed, MaxSpeed); } }
    public float BumpSpeed { get { return m_BumpSpeed; } set { m_BumpSpeed = value; } }
    public float Acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
    public float Deceleration { get { return m_Deceleration; } set { m_Deceleration = value; } }
    public float AngularSpeed
    {
        get
        {
            // Turning rate falls as speed rises. With min 100, max 300, speed range 0 to 20 and
            // speed 10: 300 - 100 = 200.
            float proportionnalSpeed = MaxAngularSpeed - (Speed * (MaxAngularSpeed - MinAngularSpeed) / (MaxSpeed - MinSpeed));
            // Clamped so extreme speeds stay within the angular limits; MaxSpeed equal to MinSpeed
            // divides by zero.
            m_AngularSpeed = Mathf.Clamp(proportionnalSpeed, MinAngularSpeed, MaxAngularSpeed);
            return m_AngularSpeed;
        }
        set { m_AngularSpeed = value; }
    }

    public float MinAngularSpeed { get { return m_MinAngularSpeed; } set { m_MinAngularSpeed = value; } }
    public float MinSpeed { get { return m_MinSpeed; } set { m_MinSpeed = value; } }
    public float MaxAngularSpeed { get { return m_MaxAngularSpeed; } set { m_MaxAngularSpeed = value; } }
    public float MaxSpeed { get { return m_MaxSpeed; } set { m_MaxSpeed = value; } }
    public float OverallMaxSpeed { get { return m_OverallMaxSpeed; } set { m_OverallMaxSpeed = value; } }
    public Vector3 BumpDirection { get { return m_BumpDirection; } set { m_BumpDirection = value; } }
    public Vector3 Direction { get { m_Direction = transform.forward; return m_Direction; } }
    public Vector3 DesiredDirection { get { return m_DesiredDirection; } set { m_DesiredDirection = value; } }
    #endregion

    /////////////
    /// Event ///
    /////////////
    #region Events
    /// <summary>
    ///  Event envoyé lors d'une collision peut importe la direction du joueur.
    ///  Concernant le joueur visé uniquement.
    /// </summary>
    public UnityAction<CollisionData> OnCollisionAnyDirection = delegate { };

    /// <summary>
    ///  Event envoyé lors de l'interception de la balle par un joueur.
    ///  Les deux joeurs sont notifiés de l'interception
    /// </summary>
    public UnityAction<CollisionData, PlayerType> OnBallInterception = delegate { };

    /// <summary>
    ///  Event envoyé lors de l'apparition d'un resultat de bump.
    ///  Les deux joueurs sont notifiés du résutlat.
    /// </summary>
    public UnityAction<CollisionData, TackleResult> OnTackleResult = delegate { };

    /// <summary>
    ///  Event envoyé lors d'une collision derrière le joueur.
    ///  Concernant le joueur visé uniquement.
    /// </summary>
    public UnityAction<CollisionData> OnCollisionBack = delegate { };

    /// <summary>
    ///  Event envoyé lors d'une collision devant le joueur, force inférieure à celle du joueur bumpant.
    ///  Concernant le joueur visé uniquement.
    /// </summary>
    public UnityAction<CollisionData> OnCollisionFrontInferior = delegate { };

    /// <summary>
    ///  Event envoyé lors d'une collision devant le joueur, force supérieure à celle du joueur bumpant.
    ///  Concernant le joueur qui bump uniquement.
    /// </summary>
    public UnityAction<CollisionData> OnCollisionFrontSuperior = delegate { };

    /// <summary>
    ///  Event envoyé lors d'une collision devant le joueur, force égale à celle du joueur bumpant.
    ///  Concernant les deux joueurs.
    /// </summary>
    public UnityAction<CollisionData, MoveState> OnCollisionFrontEqual = delegate { };

    /// <summary>
    ///  Event envoyé lors d'une collision entrante, concerne les deux joueurs
    /// </summary>
    public UnityAction<PhysicBody, CollisionData> OnBodyEnter = delegate { };

    /// <summary>
    /// Event envoyé lors du changement de MovementActive
    /// </summary>
    public UnityAction<bool> OnMovementActiveChange = delegate { }; // Body changed His MovementActive
    #endregion

    /// <summary>
    /// State change listener
    /// </summary>
    /// <param name="_State">The new State</param>
    private void OnStateChanged(MoveState _State)
    {
        // Compares with the current state, so this must run before the state is stored, otherwise
        // every change is ignored.
        if (_State == State) return;

        switch (_State)
        {
            case MoveState.Idle:
                MaxSpeed = m_MoveCaracs.m_MaxSpeed;
                RotationActive = true;
                CollisionActive = true;
                // Setting MovementActive also fires OnMovementActiveChange, hiding the idle
                // particles.
                MovementActive = true;
                break;

            // Ragdoll bodies neither move, turn nor collide until another state restores them.
            case MoveState.Ragdoll:
                CollisionActive = false;
                RotationActive = false;
                MovementActive = false;
                break;

            // Bumped keeps movement on so the body slides along BumpDirection, but it cannot turn
            // or be hit again.
            case MoveState.Bumped:
                RotationActive = false;
                CollisionActive = false;
                break;

            case MoveState.BallHolder:
                RotationActive = true;
                CollisionActive = true;
                // With the ball, min and max angular speed are equal, so turning does not vary
                // with speed.
                MinSpeed = 0;
                MaxSpeed = m_MoveCaracs.m_MaxSpeedWithBall;
                Acceleration = m_MoveCaracs.m_AccelerationWithBall;
                MinAngularSpeed = m_MoveCaracs.m_AngularSpeedWithBall;
                MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedWithBall;
                BumpSpeed = 0;
                break;

            case MoveState.Run:
                RotationActive = true;
                CollisionActive = true;
                MaxSpeed = m_MoveCaracs.m_MaxSpeed;
                Acceleration = m_MoveCaracs.m_Acceleration;
                MinAngularSpeed = m_MoveCaracs.m_AngularSpeedMin;
                MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedMax;
                BumpSpeed = 0;
                break;

            case MoveState.Sprint:
                RotationActive = true;
                CollisionActive = true;
                MinSpeed = 0;
                MaxSpeed = m_MoveCaracs.m_MaxSpeed;
                Acceleration = m_MoveCaracs.m_Acceleration;
                MinAngularSpeed = m_MoveCaracs.m_AngularSpeedMin;
                MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedMax;
                BumpSpeed = 0;
                break;

            // Any other state freezes the body entirely.
            default:
                RotationActive = false;
                CollisionActive = false;
                MovementActive = false;
                break;
        }
    }

    #region LIFE_CYCLE

    /// <summary>
    /// Awake 
    /// </summary>
    /// <remarks>
    /// Awake is called when the script instance is being loaded.
    /// </remarks>
    private void Awake()
    {
        m_Collider = GetComponent<SphereCollider>();
        m_Player = GetComponent<Player>();
        m_MapManager = SingletonMB<MapManager>.Instance;
		m_Ball = SingletonMB<Ball>.Instance;

        m_MapBuffer = new List<GameObject>();

        // The player owns the state; this body reacts to its changes.
        m_Player.OnStateChange += OnStateChanged;
    }

    /// <summary>
    /// Init the physic
    /// </summary>
    /// <param name="_MovementCaracData">The movement data</param>
    /// <param name="_BumpCaracData">The Bump data</param>
    public void Initialize(MovementCaracData _MovementCaracData, BumpCaracData _BumpCaracData)
    {
        m_MoveCaracs = _MovementCaracData;
        MinAngularSpeed = _MovementCaracData.m_AngularSpeedMin;
        MaxAngularSpeed = _MovementCaracData.m_AngularSpeedMax;
        MinSpeed = 0;
        OverallMaxSpeed = _MovementCaracData.m_MaxSpeed;

        Deceleration = _MovementCaracData.m_Deceleration;

        // Each body gets a random max speed within 5 of the configured value, so 20 gives 15 to
        // 25.
        float variation = 5f;
        float midSpeed = _MovementCaracData.m_MaxSpeed;
        MaxSpeed = Random.Range(midSpeed - variation, midSpeed + variation);
        m_LightBumpStregth = _BumpCaracData.m_LightBumpStrength;
        m_StrongBumpStregth = _BumpCaracData.m_StrongBumpStrength;
    }

    /// <summary>
    /// Fixed update.
    /// </summary>
    private void FixedUpdate()
    {
        // Collision runs before moving, so bumps set this step take effect in the same step's
        // movement.
        CollisionDetection();
        Physic.Rotate(this);
        Physic.Move(this);
    }

    private void CollisionDetection()
    {
        // Uses the velocity cached on the previous read, so the probe reaches as far as the body
        // travelled last frame.
        CollisionDetection(m_Collider.radius, m_Velocity.magnitude);
    }
    #endregion

    /// <summary>
    /// Collision detection
    /// </summary>
    /// <param name="_Radius">Radius of the body</param>
    /// <param name="_VelMag">Magnitude of the body's velocity</param>
    /// <param name="_AffectSelf">The other body is the only notified ? on collision</param>
    /// <param name="_CollisionType">Type of collision, normal or explosion</param>
    private void CollisionDetection(float _Radius, float _VelMag, bool _AffectSelf = true, ECollisionType _CollisionType = ECollisionType.NORMAL)
    {
        float collisionRadius = _Radius;

        if (_CollisionType == ECollisionType.NORMAL)
        {
            // Normal collisions widen the reach by the per-frame travel so fast bodies do not pass
            // through each other; explosions use the bare radius.
            collisionRadius += _VelMag;
        }
        // Squared because the map manager compares against squared distances; radius 1 and travel
        // 0.5 give 2.25.
        collisionRadius *= collisionRadius;

        // Cheap presence check first avoids filling the buffer when nothing is near.
        if (!m_MapManager.IsEntityPresent(this.gameObject, transform.position, collisionRadius))
        {
            return;
        }

        //! CHANGE: PRE - ALLOCATION
        m_MapManager.FindEntities(this.gameObject, transform.position, collisionRadius, ref m_MapBuffer);

        for (int i = 0; i < m_MapBuffer.Count; ++i)
        {
			PhysicBody otherBody = m_MapBuffer[i].GetComponent<PhysicBody>();

			if (otherBody == null) continue;
			// Self is skipped only when the caller asks not to affect itself.
			if (otherBody == this && !_AffectSelf) continue;
			// Either body being non-collidable, for example bumped or ragdoll, cancels the
			// contact.
			if (!CollisionActive || !otherBody.CollisionActive) continue;

			Transform otherTransform = otherBody.transform;
			Vector3 vecToOther = otherTransform.position - this.transform.position;

			if (_CollisionType == PhysicBody.ECollisionType.NORMAL)
			{
				// Is a front Collision ?
				if (vecToOther.magnitude > (2 * _Radius + _VelMag))
				{
					float angle = Vector3.Angle(m_Velocity, vecToOther);
					// Wider than 30 degrees from the velocity is treated as a near miss.
					if (angle > 30) continue;
				}
			}

			// Summed velocities of both bodies become the post-collision velocity stored for each
			// side.
			Vector3 velCollision = m_Velocity + otherBody.m_Velocity;

			Vector3 vecOtherToThis = otherBody.transform.position - this.transform.position;
			// The contact point sits on this body's surface towards the other, which decides who
			// is attacking.
			Vector3 collisionPoint = this.transform.position + vecOtherToThis.normalized * _Radius;

			CollisionData dataThis = Physic.CreateCollisionData(this, otherBody, collisionPoint, velCollision);
			// Each side gets its own data with itself as ThisPlayer, so both resolve from their
			// own viewpoint.
			CollisionData dataOther = Physic.CreateCollisionData(otherBody, this, collisionPoint, velCollision);

			if (_AffectSelf)
			{
				OnBodyEnter.Invoke(otherBody, dataThis);
				OnCollision(otherBody, dataThis);
			}

			// The other body is always notified, whatever _AffectSelf is.
			otherBody.OnBodyEnter.Invoke(this, dataOther);
			otherBody.OnCollision(this, dataOther);

			// A normal collision resolves only the first valid contact per step; explosions hit
			// everyone in range.
			if (_CollisionType == PhysicBody.ECollisionType.NORMAL) break;
        }
    }

    /// <summary>
    /// Called when this body enter into a collision.
    /// </summary>
    /// <param name="_Collision">The body collided</param>
    /// <param name="_CollisionData">The collision data.</param>
    private void OnCollision(PhysicBody _Collision, CollisionData _CollisionData)
    {
        // Shake and any-direction event fire only for opposing teams.
        if (!_CollisionData.IsAllyCollision)
        {
            OnBumpFromAnyDirection(_CollisionData);
        }

        if (_CollisionData.IsAllyCollision)
        {
            OnAllyContact(_CollisionData);
        }
        else if (_CollisionData.ThisPlayer.IsPlayerAttacking)
        {
            if (IsStateStronger(_CollisionData))
            {
                OnBumpFrontSuperior(_CollisionData);
            }
            else if (IsStateEqual(_CollisionData))
            {
                // Equal states other than Sprint or Run produce no result and no event.
                if (State == MoveState.Sprint)
                {
                    OnBumpFrontEqualSprint(_CollisionData);
                    // Both sprinting attackers count as a success for this side; each body
                    // resolves its own copy.
                    OnBumpSuccess(_CollisionData, TackleResult.Success);
                }
                else if (State == MoveState.Run)
                {
                    OnBumpFrontEqualRun(_CollisionData);
                    OnBumpDraw(_CollisionData);
                }
            }
            else
            {
                OnBumpFrontInferior(_CollisionData);
                OnBumpFailure(_CollisionData);
            }
        }
        else
        {
            // Being hit from behind always counts as a failed tackle for this side.
            OnBumpBack(_CollisionData);
            OnBumpFailure(_CollisionData);
        }
    }

    /// <summary>
    /// Called when collision on any direction occur
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpFromAnyDirection(CollisionData _CollisionData)
    {
        OnCollisionAnyDirection.Invoke(_CollisionData);

        // Only the local human player's hits shake the camera.
        if (Player.PlayerType == PlayerType.HUMAN)
        {
            SingletonMB<CameraShake>.Instance.Shake(CameraShake.ShakePower.Heavy);
        }
    }

    /// <summary>
    /// Success in Bump.
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    /// <param name="_Result">The result of the tackle</param>
    private void OnBumpSuccess(CollisionData _CollisionData, TackleResult _Result)
    {
        OnTackleResult.Invoke(_CollisionData, _Result);
    }

    /// <summary>
    /// Called when this body enter into a front collision and state is superior
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpFrontSuperior(CollisionData _CollisionData)
    {
        // An attacking AI bounces back lightly along its victim's direction; human attackers keep
        // their speed.
        switch (Player.PlayerType)
        {
            case PlayerType.IA:
                Speed = 0;
                BumpDirection = _CollisionData.CollidedPlayer.Velocity.Direction;
                BumpSpeed = m_LightBumpStregth;
                State = MoveState.Bumped;
                break;
            case PlayerType.FakeHuman: case PlayerType.HUMAN:
                Speed = Speed;
                break;
        }

        CheckBallInterception(_CollisionData, Player.PlayerType);

        OnCollisionFrontSuperior.Invoke(_CollisionData);
    }

    /// <summary>
    /// Called when this body enter into a front collision and state is equal and sprint
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpFrontEqualSprint(CollisionData _CollisionData)
    {
        switch (Player.PlayerType)
        {
            case PlayerType.IA:
                Speed = 0;
                // Two AIs sprinting into each other ragdoll; with a human involved the AI is only
                // bumped.
                State = _CollisionData.IsHumanCollision ? MoveState.Bumped : MoveState.Ragdoll;
                BumpSpeed = m_StrongBumpStregth;
                BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
                break;
            case PlayerType.FakeHuman: case PlayerType.HUMAN:
                // A human sprinting head-on loses a fifth of its speed.
                Speed *= 0.8f;
                break;
        }

        OnCollisionFrontEqual.Invoke(_CollisionData, MoveState.Sprint);
    }

    /// <summary>
    /// Called when this body enter into a front collision and state is equal
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpDraw(CollisionData _CollisionData)
    {
        OnTackleResult.Invoke(_CollisionData, TackleResult.Draw);
    }

    /// <summary>
    /// Called when this body enter into a front collision and state is equal
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpFrontEqualRun(CollisionData _CollisionData)
    {
        // Run-versus-run bumps this side lightly away along the other's movement; both sides get
        // this since both resolve.
        BumpSpeed = m_LightBumpStregth;
        BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        State = MoveState.Bumped;
        OnCollisionFrontEqual.Invoke(_CollisionData, MoveState.Run);
    }

    /// <summary>
    /// Called when the bump is a failure
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpFailure(CollisionData _CollisionData)
    {
        OnTackleResult.Invoke(_CollisionData, TackleResult.Failure);
    }

    /// <summary>
    /// Called when this body enter into a front collision and state is inferior
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpFrontInferior(CollisionData _CollisionData)
    {
        switch (Player.PlayerType)
        {
            case PlayerType.IA:
                BumpSpeed = m_StrongBumpStregth;
                State = MoveState.Ragdoll;
                break;

            case PlayerType.FakeHuman: case PlayerType.HUMAN:
                BumpSpeed = m_LightBumpStregth;
                State = MoveState.Bumped;
                break;
        }
        // Set after the state switch; a zero velocity on the other player yields a zero bump
        // direction.
        BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        OnCollisionFrontInferior.Invoke(_CollisionData);
    }

    /// <summary>
    /// Called when this body enter into a back collision
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    private void OnBumpBack(CollisionData _CollisionData)
    {
        switch (Player.PlayerType)
        {
            case PlayerType.IA:
                BumpSpeed = m_StrongBumpStregth;
                State = MoveState.Ragdoll;
                break;
            case PlayerType.FakeHuman: case PlayerType.HUMAN:
                BumpSpeed = m_LightBumpStregth;
                State = MoveState.Bumped;
                break;
        }
        BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        OnCollisionBack.Invoke(_CollisionData);
    }

    /// <summary>
    /// Called when this body enter into an ally contact
    /// </summary>
    /// <param name="_CollisionData"></param>
    private void OnAllyContact(CollisionData _CollisionData)
    {
        // Ally ball passing applies only for players in this cohort; others ignore ally contact.
        switch (DradenoSauce.GetPlayerCohort())
        {
            case "With_AB6_AllyPass":
                // Only a contact with the ball carrier matters.
                if (!_CollisionData.CollidedPlayer.IsBallHolder) return;
                if (Player.PlayerType != PlayerType.IA)
                {
                    // Human-controlled players take the ball directly; AI asks the ball whether to
                    // drop it.
                    m_Ball.Holder = m_Player;
                    State = MoveState.BallHolder;
                }
                else
                {
                    m_Ball.CheckDropBall(m_Player);
                }
                break;
        }
    }

    /// <summary>
    /// Check if an interception occur
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    /// <returns>TRUE if an interception occur false on the contrary.</returns>
    private bool CheckBallInterception(CollisionData _CollisionData, PlayerType _InterceptorType)
    {
        // Without the ball carrier the tackle is a plain success and nothing else happens.
        if (!_CollisionData.CollidedPlayer.IsBallHolder)
        {
            OnBumpSuccess(_CollisionData, TackleResult.Success);
            return false;
        }

        // Only human or fake-human interceptors take the ball here; an AI interceptor only raises
        // the event.
        if (_InterceptorType == PlayerType.FakeHuman || _InterceptorType == PlayerType.HUMAN)
        {
            m_Ball.Holder = Player;
            State = MoveState.BallHolder;
        }

        OnBallInterception.Invoke(_CollisionData, _InterceptorType);

        // for effects
        new ShockWave(m_Player, 60f, 70f);
        OnBumpSuccess(_CollisionData, TackleResult.SuccessInterception);

        return true;
    }

    /// <summary>
    /// Check if this body is stronger than the collidedPlayer
    /// </summary>
    /// <param name="_CollisionData">The collision data</param>
    /// <returns>TRUE if this body collision State is superior false on the contrary</returns>
    private bool IsStateStronger(CollisionData _CollisionData)
    {
        // Compares enum hash codes, which equal the underlying values, so strength follows the
        // declaration order of MoveState.
        return (_CollisionData.ThisPlayer.State.GetHashCode() > _CollisionData.CollidedPlayer.State.GetHashCode());
    }

    /// <summary>
	/// Check if this body is equal than the collidedPlayer
	/// </summary>
	/// <param name="_CollisionData">The collision data</param>
	/// <returns>TRUE if this player and collided player State are equal false on the contrary</returns>
    private bool IsStateEqual(CollisionData _CollisionData)
    {
        return _CollisionData.ThisPlayer.State == _CollisionData.CollidedPlayer.State;
    }
}
