/*
 * Steers a computer-controlled Player. When the Controller base requests input, the behaviour FSM
 * picks a state from the player's team, the ball's team and whether this player holds the ball.
 * That state yields a direction, which is kept inside the pitch and passed to OnDirectionReceived.
 * Initialize must run first, because it sets up the FSM for this player and supplies the behaviour
 * data.
 */
using UnityEngine;

public class IAController : Controller {

    [SerializeField]
    private BehaviourData m_BehaviourData;
    [SerializeField]
    private BehaviourCaracsData m_CaracsData;

    private Player m_Player;
    private Ball m_Ball;
    
    private BehaviourStateFSM m_BehaviourFSM;

    [SerializeField]
    private string m_CurrentBehaviour;

    private void Awake() {
        m_BehaviourFSM = new BehaviourStateFSM();
        m_BehaviourFSM.OnStateChanged += OnBehaviourStateChange;
        m_Player = GetComponent<Player>();
        m_Ball = Ball.Instance;
    }

    private void OnBehaviourStateChange(BehaviourState _BehaviourState) {
        // The name is stored in a serialized field, which makes the current state visible in the
        // inspector.
        m_CurrentBehaviour = _BehaviourState.ToString();
    }

    public void Initialize(BehaviourCaracsData _CaracsData, BehaviourData _BehaviourData) {
        m_BehaviourData = _BehaviourData;
        m_CaracsData = _CaracsData;
        m_BehaviourFSM.Initialize(m_Player, m_CaracsData);
    }

    protected override void GetInputDirection() {

        BState _BehaviourState = m_BehaviourFSM.State.DefineBehaviourState(m_Player.Team, m_Ball.Team, m_Ball.IsBallHolder(m_Player), m_BehaviourData);
        // The current state decides the next state's key, and the direction below comes from the
        // newly chosen state in the same call.
        m_BehaviourFSM.State = m_BehaviourFSM.States[_BehaviourState];

        Vector2 _Direction = m_BehaviourFSM.State.DefineDirection();

        ClampDirectionInPitch(ref _Direction);

        OnDirectionReceived(_Direction);
    }

    private void ClampDirectionInPitch(ref Vector2 _Direction) {

        // Each axis is checked against a margin of 15 units inside ±m_PitchSizeX and
        // ±m_PitchSizeZ, with the direction's y standing for world z. For example, with a pitch X
        // of 50, x at 34.5 and direction x at 1, the sum 35.5 exceeds 35, so x becomes -1.
        if(transform.position.x + _Direction.x > m_Ball.m_PitchSizeX - 15f) {
            _Direction.x = -1f;
        } 
        if(transform.position.x + _Direction.x < -m_Ball.m_PitchSizeX + 15f) {
            _Direction.x = 1f;
        }            
        if(transform.position.z + _Direction.y > m_Ball.m_PitchSizeZ - 15f) {
            _Direction.y = -1f;
        }
        if (transform.position.z + _Direction.y < -m_Ball.m_PitchSizeZ + 15f) {
            _Direction.y = 1f;
        }

    }

}
