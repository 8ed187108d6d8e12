using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One of the twelve players: its team, who steers it, and its move state.
/// </summary>
public class Player : MonoBehaviour
{
    [SerializeField] private Team m_Team;
    [SerializeField] private PlayerType m_PlayerType;
    [SerializeField] private MoveState m_State = MoveState.Idle;

    public MoveSystem m_MoveSystem;
    public Transform m_BallPosition;
    public PlayerLabel m_Label;
    [HideInInspector] public Transform m_SpawnPosition;
    [HideInInspector] public StatsRecorder m_StatsRecorder;

    /// <summary>
    /// Fires before the new state is stored, so listeners can compare it with the old one.
    /// </summary>
    public UnityAction<MoveState> OnStateChange = delegate { };

    public Team Team { get { return m_Team; } set { m_Team = value; } }
    public PlayerType PlayerType { get { return m_PlayerType; } set { m_PlayerType = value; } }

    public MoveState State
    {
        get { return m_State; }
        set
        {
            OnStateChange.Invoke(value);
            m_State = value;
        }
    }

    public PlayerSkinController SkinController { get { return GetComponentInChildren<PlayerSkinController>(true); } }

    /// <summary>
    /// Back on its spawner, facing the opponents' end zone: +z for team A, -z for team B.
    /// </summary>
    public void Respawn()
    {
        transform.position = m_SpawnPosition.position;
        transform.rotation = Quaternion.LookRotation(m_Team == Team.A ? Vector3.forward : Vector3.back, Vector3.up);
    }

    public float SqrtDistanceFrom(Transform _Target)
    {
        return SqrtDistanceFrom(_Target.position);
    }

    /// <summary>
    /// The squared distance, for cheap comparisons.
    /// </summary>
    public float SqrtDistanceFrom(Vector3 _Position)
    {
        return (transform.position - _Position).sqrMagnitude;
    }
}
