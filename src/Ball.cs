/*
 * Keeps the match ball's state: who holds it, which team that makes it belong to, and where it
 * lies along the pitch. Each frame it pulls the ball back when it leaves the pitch box, raises a
 * one-shot touchdown event during KICKOFF, and glues the ball to the holder's hand. A collision
 * with a player who is not Bumped or Ragdoll makes that player the holder. Other components listen
 * through the three UnityAction fields, which start as empty lambdas so they can be invoked with
 * no listener attached. The game phases handled in OnGamePhaseChanged all call Reset, and Reset
 * must run before another touchdown can fire.
 */
using UnityEngine;
using UnityEngine.Events;

public class Ball : SingletonMB<Ball>
{   
    /// <summary> Holder </summary>

    [Header("HOLDER")]
    [SerializeField] private Team m_Team = Team.Neutral;
    [SerializeField] private Player m_Holder = null;

    public Team Team
    {
        get => this.m_Team;
        set => this.m_Team = value;
    }

    public Player Holder
    {
        get { return this.m_Holder; }
        set
        {
            if ( this.m_Holder == value ){ return; }        // If the same holder does not update
            Player _LastHolder = this.m_Holder;             // Temporary last holder , to save the previous one for events purpose

            this.m_Holder = value;
            this.Team = this.m_Holder == null ? Team.Neutral : this.m_Holder.Team; // Just update team via holder

            // Haptics play only when the new holder's PlayerType is Player and the user's
            // vibration setting is on; the event below fires for every change, including a change
            // to null.
            if ( this.m_Holder && this.m_Holder.PlayerType == PlayerType.Player && this.m_UserInfo.IsVibration )
            {
                HapticFeedback.DoHaptic( HapticFeedback.HapticForce.Medium );
            }

            this.OnBallHolderChange.Invoke(value, _LastHolder, this.BallYardPosition);
        }
    }

    public bool IsBallHolder( Player _Player ) { return _Player == this.Holder; }

    public UnityAction<bool> OnTrailEnable = (_IsEnable) =>{ };
    public UnityAction<Team, Player> OnTouchDown = (_Team, _Scorer) =>{ };
    public UnityAction<Player, Player, float> OnBallHolderChange = (_Holder, _LastHolder, _YardPosition) =>{ };

    public float BallPitchPosition => transform.position.z + this.m_PitchSizeZ;
    /// <summary>
    /// Percent of pitch length: the pitch position runs from 0 at -PitchSizeZ to PitchLength at
    /// +PitchSizeZ. Example: PitchSizeZ 50 gives length 100, and z = 25 gives pitch 75, so yard 75.
    /// </summary>
    public float BallYardPosition => this.BallPitchPosition * 100 / this.m_PitchLength;

    /// <summary> Pitch info </summary>

    [Header("PITCH")]
    public float m_PitchSizeX;
    public float m_PitchSizeZ;
    public float m_TouchDownPositionZ;
    /// <summary>
    /// Overwritten in Awake as twice PitchSizeZ, so any inspector value is replaced.
    /// </summary>
    public float m_PitchLength;

    /// <summary> Debug </summary>

    [Header("DEBUG")]
    [SerializeField] private bool m_DisplayGizmos;
    
    #region Private

    /// <summary>
    /// Latch set when a touchdown event fires and cleared only by Reset, so one carry cannot score
    /// twice.
    /// </summary>
    private bool m_IsTouchDown;

    // Dependencies

    private Rigidbody m_Rigidbody;
    private FSMManager m_FsmManager;
    private BallSkin m_BallSkin;
    private UserInfo m_UserInfo;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        this.m_PitchLength = this.m_PitchSizeZ * 2;

        // Dependencies init

        this.m_UserInfo = SingletonMB<UserInfo>.Instance;
        this.m_FsmManager = SingletonMB<FSMManager>.Instance;
        this.m_FsmManager.onGamePhaseChanged += this.OnGamePhaseChanged;
        this.m_Rigidbody = GetComponent<Rigidbody>();
    }

    private void OnGamePhaseChanged( GamePhase _Gamephase )
    {
        this.gameObject.SetActive(_Gamephase != GamePhase.MAIN_MENU);

        // Cleared for every phase, so only SHOP, which sets it again below, leaves the ball
        // kinematic.
        this.m_Rigidbody.isKinematic = false;

        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:   this.Reset();               break;
            case GamePhase.SHOP:
                this.Reset();
                this.transform.position = new Vector3(12.8f, 6.2f, -373f);
                this.m_Rigidbody.isKinematic = true;
                break;
            case GamePhase.KICKOFF:   this.Reset();                 break;
            case GamePhase.SUCCESS: case GamePhase.FAILURE:   this.Reset();                                 break;
        }
    }

    private void Update()
    {
        this.CheckPitchLimit();
        // Both checks use the position left from the previous frame, before the ball is snapped to
        // the holder's hand below.
        this.CheckTouchDown();

        // Cheap function to place ball in holder hand each frame
        if (this.Holder)
        {
            transform.position = this.Holder.m_BallPosition.position;
        }
    }

    private void CheckPitchLimit()
    {
        // Check if is out of limit and restore it
        if( this.transform.position.x > m_PitchSizeX || this.transform.position.x < -m_PitchSizeX ||
            this.transform.position.z > m_PitchSizeZ || this.transform.position.z < -m_PitchSizeZ )
        {
            // Clearing Holder here fires the holder-change event, and the former holder is set
            // back to Idle.
            if (this.Holder)
            {
                Player _Temp = this.m_Holder;
                this.Holder = null;
                this.CheckDropBall(_Temp);
                _Temp.State = MoveState.Idle;
            }

            // Pushes the ball 20 units toward the world origin and gives it speed 20 the same way.
            // Example: PitchSizeZ 50 and ball at (0, 0, 60) give direction (0, 0, -1), new
            // position (0, 0, 40) and velocity (0, 0, -20). The direction includes height, so a
            // raised ball is also pushed down.
            Vector3 _Direction = -this.transform.position.normalized;
            this.transform.position += _Direction * 20;
            this.m_Rigidbody.velocity = _Direction * 20;
        }
    }

    private void CheckTouchDown()
    {
        // Returning if ball has no holder
        if( this.Holder == null || this.m_IsTouchDown ){ return;}
        // Only a match in play scores; under the popups and breaks the players may still run.
        if( this.m_FsmManager.currentPhase != GamePhase.KICKOFF ){ return;}

        // Team A scores past +TouchDownPositionZ and Team B past its negative; a holder crossing
        // the other end raises nothing.
        if( this.transform.position.z > m_TouchDownPositionZ && this.Holder.Team == Team.A )
        {
            this.m_IsTouchDown = true;
            this.OnTouchDown.Invoke(Team.A, this.m_Holder);
        }

        if( this.transform.position.z < -m_TouchDownPositionZ && this.Holder.Team == Team.B )
        {
            this.m_IsTouchDown = true;
            this.OnTouchDown.Invoke(Team.B, this.m_Holder);
        }
    }
    
    private void OnDrawGizmos()
    {
        if( !this.m_DisplayGizmos ){ return; }

        // PICTH LIMIT
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(this.m_PitchSizeX * 2, 2, this.m_PitchSizeZ * 2));
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(this.m_PitchSizeX * 2, 2, m_TouchDownPositionZ * 2));
    }

    private void OnCollisionEnter( Collision _Collision )
    {
        // check if touching a player
        Player _TouchingPlayer = _Collision.transform.GetComponent<Player>();

        // A held ball cannot be taken by contact, and a Bumped or Ragdoll player cannot pick up a
        // loose one.
        if ( _TouchingPlayer && this.Holder == null )
        {
            if (_TouchingPlayer.State == MoveState.Bumped || _TouchingPlayer.State == MoveState.Ragdoll)
            {
                return;
            }

            this.Holder = _TouchingPlayer;
            _TouchingPlayer.State = MoveState.BallHolder;
        }
    }

    public void Reset()
    {
        // Holder is cleared first so the change event reports the yard where the ball was held.
        this.Holder = null;
        this.m_Rigidbody.angularVelocity = Vector3.zero;
        this.m_Rigidbody.velocity = Vector3.zero;
        this.transform.rotation = Quaternion.identity;
        // Turning the trail off first (BallSkin clears it) keeps the teleport to five units up
        // from drawing a streak; it is turned back on afterwards.
        this.OnTrailEnable(false);
        this.transform.position = Vector3.up *5;
        this.m_IsTouchDown = false;
        this.OnTrailEnable(true);
    }

    public void CheckDropBall(Player _Player)
    {
        // Only the current holder can drop the ball; any other player passed in leaves it
        // unchanged.
        if (this.Holder == null){ return; } 

        if (_Player == this.Holder)
        {
            this.Holder = null;
        }
    }

    #endregion
}
