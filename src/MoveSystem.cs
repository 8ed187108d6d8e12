/*
 * Drives one player's movement from its Controller. A direction becomes a normalized desired
 * direction at full speed, and releasing the input sets the desired speed to zero. Each frame,
 * Update either times a Bumped or Ragdoll state back to Idle or derives Run, Sprint, Idle or
 * BallHolder from the PhysicBody's speed. Update does nothing until Initialize has given it
 * character data. Initialize rebuilds the boosters on every call but wires the Controller,
 * PhysicBody and DodgeDetector events only once. Won tackles and dodges fire the two boosters.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Turns the controller's direction into the body's desired direction and speed, keeps the move
/// state, ends bumps and ragdolls, and runs the boosters and the human's dash.
/// </summary>
public class MoveSystem : MonoBehaviour
{
    /// <summary>
    /// Seconds passed to the human's Dash.
    /// </summary>
    private const float c_DashDuration = 0.5f;

    [HideInInspector] public PhysicBody m_PhysicBody;

    /// <summary>
    /// The empty delegates let Invoke run with no subscribers.
    /// </summary>
    public UnityAction<Player> OnInterceptBall = delegate { };
    public UnityAction<Player> OnBumpEnemy = delegate { };

    private Player m_Player;
    private Controller m_Controller;
    private DodgeDetector m_DodgeDetector;
    private PlayerFxController m_FxController;
    private CharacterData m_CharacterData;
    private Booster m_BumpBooster;
    private Booster m_DodgeBooster;
    private Dash m_Dash;
    /// <summary>
    /// Guards the one-time wiring in Initialize, so repeated calls never add a handler twice.
    /// </summary>
    private bool m_IsWired;
    /// <summary>
    /// Seconds spent in the current Bumped or Ragdoll state. It is reset on a real state change and
    /// by Reset.
    /// </summary>
    private float m_StateTime;

    private void Awake()
    {
        m_Player = GetComponent<Player>();
        m_PhysicBody = GetComponent<PhysicBody>();
        m_DodgeDetector = GetComponent<DodgeDetector>();
        m_FxController = GetComponent<PlayerFxController>();
        // StatsRecorder reads this field in its own Awake, so this Awake must run before that one.
        m_Player.m_MoveSystem = this;
        m_Player.OnStateChange += OnStateChange;
    }

    /// <summary>
    /// Called again on every kickoff for team B: the data changes, the events and the dash are set
    /// up once.
    /// </summary>
    public void Initialize(PlayerType _PlayerType, CharacterData _CharacterData)
    {
        m_CharacterData = _CharacterData;
        m_PhysicBody.Initialize(_CharacterData.m_MovementCaracs, _CharacterData.m_BumpCaracs);
        // The boosters are new objects on each call, so any earlier booster state is dropped.
        m_BumpBooster = new Booster(m_PhysicBody, _CharacterData.m_BumpBoosterData.m_Speed, _CharacterData.m_BumpBoosterData.m_IsBoostActive);
        m_DodgeBooster = new Booster(m_PhysicBody, _CharacterData.m_DodgeBoosterData.m_Speed, _CharacterData.m_DodgeBoosterData.m_IsBoostActive);

        if (m_IsWired)
        {
            return;
        }
        m_IsWired = true;
        m_Controller = GetComponent<Controller>();
        m_Controller.OnDirectionReceived += OnDirectionReceived;
        m_Controller.OnInputUp += OnInputUp;
        m_PhysicBody.OnTackleResult += OnTackleResult;
        m_PhysicBody.OnBallInterception += OnBallInterception;
        m_DodgeDetector.OnDodge += OnDodge;
        // The FX controller only ever gets the booster data of the first call.
        m_FxController.Initialize(_CharacterData.m_BumpBoosterData, _CharacterData.m_DodgeBoosterData);

        // A Dash exists only if the first call is for a human; otherwise m_Dash stays null.
        if (_PlayerType == PlayerType.Human)
        {
            m_Dash = new Dash(m_PhysicBody, m_FxController, m_Controller, c_DashDuration);
        }
    }

    public void Reset()
    {
        m_PhysicBody.Speed = 0f;
        m_PhysicBody.DesiredSpeed = 0f;
        m_PhysicBody.BumpSpeed = 0f;
        // The desired direction becomes the current facing, so no old input direction is left
        // over.
        m_PhysicBody.DesiredDirection = transform.forward;
        m_StateTime = 0f;
    }

    private void OnDirectionReceived(Vector2 _Direction)
    {
        Vector3 l_Direction = new Vector3(_Direction.x, 0f, _Direction.y);
        // A zero vector keeps the previous direction because it cannot be normalized. Any non-zero
        // input gives full speed: (0.1, 0) and (1, 0) both give MaxSpeed.
        if (l_Direction != Vector3.zero)
        {
            m_PhysicBody.DesiredDirection = l_Direction.normalized;
        }
        m_PhysicBody.DesiredSpeed = l_Direction != Vector3.zero ? m_PhysicBody.MaxSpeed : 0f;
    }

    private void OnInputUp(Vector2 _ScreenPosition)
    {
        m_PhysicBody.DesiredSpeed = 0f;
    }

    private void OnStateChange(MoveState _State)
    {
        // The Player fires this before storing the value, so m_Player.State is still the old state
        // here. Bumped to Bumped therefore keeps the timer counting.
        if (_State != m_Player.State)
        {
            m_StateTime = 0f;
        }
    }

    private void Update()
    {
        if (m_CharacterData == null)
        {
            return;
        }

        MoveState l_State = m_Player.State;
        // These states skip the speed-based choice until their duration passes. For example, a 1.5
        // s bump at 60 fps ends after 90 frames.
        if (l_State == MoveState.Bumped || l_State == MoveState.Ragdoll)
        {
            m_StateTime += Time.deltaTime;
            StateDurationData l_Durations = m_CharacterData.m_StateDurationCaracs;
            if (m_StateTime >= (l_State == MoveState.Bumped ? l_Durations.m_BumpDuration : l_Durations.m_RagDollDuration))
            {
                m_PhysicBody.BumpSpeed = 0f;
                // Setting State fires OnStateChange, which resets m_StateTime because Idle differs
                // from the old state.
                m_Player.State = MoveState.Idle;
            }
            return;
        }

        // With movement off, the state is left as it is.
        if (!m_PhysicBody.MovementActive)
        {
            return;
        }

        StateTransitionData l_Transitions = m_CharacterData.m_StateTransitionCaracs;
        MoveState l_Next = MoveState.Run;
        // The order settles overlaps. Above m_SprintSpeed gives Sprint even with the ball, and at
        // or below m_IdleSpeed gives Idle. Only between the two does holding the ball give
        // BallHolder, otherwise Run. With SprintSpeed 50 and IdleSpeed 1, a holder at 55 is Sprint
        // and at 30 is BallHolder.
        if (m_PhysicBody.Speed > l_Transitions.m_SprintSpeed)
        {
            l_Next = MoveState.Sprint;
        }
        else if (m_PhysicBody.Speed <= l_Transitions.m_IdleSpeed)
        {
            l_Next = MoveState.Idle;
        }
        else if (m_PhysicBody.BallHolder)
        {
            l_Next = MoveState.BallHolder;
        }

        // Assigning only on a change avoids firing OnStateChange every frame.
        if (l_Next != l_State)
        {
            m_Player.State = l_Next;
        }
    }

    private void OnTackleResult(CollisionData _CollisionData, TackleResult _Result)
    {
        if (_Result == TackleResult.Success || _Result == TackleResult.SuccessInterception)
        {
            // Both successful results count. OnBumpEnemy listeners, such as StatsRecorder's tackle
            // count, run before the bump booster starts.
            OnBumpEnemy.Invoke(m_Player);
            m_BumpBooster.Active();
        }
    }

    /// <summary>
    /// PhysicBody gives the ball to a human interceptor; a computer one takes it here.
    /// </summary>
    private void OnBallInterception(CollisionData _CollisionData, PlayerType _InterceptorType)
    {
        // FakeHuman is grouped with Human, so it is not given the ball here either.
        if (_InterceptorType != PlayerType.Human && _InterceptorType != PlayerType.FakeHuman)
        {
            SingletonMB<Ball>.Instance.Holder = m_Player;
            m_Player.State = MoveState.BallHolder;
        }
        // Every interception is announced, whoever took the ball.
        OnInterceptBall.Invoke(m_Player);
    }

    private void OnDodge(Player _Dodger)
    {
        m_DodgeBooster.Active();
    }
}
