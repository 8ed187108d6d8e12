/*
 * Drives a two-level camera rig: this object is the holder that moves and yaws, and a child Camera
 * carries the local offset and pitch. The CameraData entry chosen by CameraIndex supplies the
 * basic kickoff pose. FSM phase changes snap the rig to fixed poses for the menu, shop, results
 * and other phases. During play, FixedUpdate eases the holder toward the followed player and can
 * shift the camera toward that player's desired direction. Update orbits the ball during TOUCHDOWN
 * and OVERTIME.
 */
using UnityEngine;

public class MainCamera : SingletonMB<MainCamera>
{
    public float m_TouchdownRotationSpeed;
    public float m_RotationSpeed;
    
    [Header("Caracteristics")] 
    public float m_SpeedMin = 1.5f;
    public float m_SpeedMax = 10f;
    /// <summary>
    /// Distance that CameraLookAtDirection offsets the camera along the player's desired direction.
    /// </summary>
    [Header("Look Direction")] private float m_LookDistanceDirection = 20f;

    [SerializeField] private CameraData[] m_CameraSettings;
    [SerializeField] private int m_CameraIndex;
    
    [HideInInspector]
    public Player m_Player;

    private Transform m_Transform;
    private FSMManager m_FsmManager;
    private Camera m_Camera;
    private Ball m_Ball;
    [SerializeField] private bool m_CameraLookDirection;
    
    public int CameraIndex
    {
        get
        {
            return m_CameraIndex;
        }
        set
        {
            // The basic pose is recomputed at once, but the transforms only take it at the next
            // KICKOFF phase change. CameraLookAtDirection uses the new position straight away.
            m_CameraIndex = value;
            SetUpBasicSettings(m_CameraIndex);
        }
    }

    private Vector3 m_BasicLocalPosition;
    private Quaternion m_BasicLocalHolderRotation;
    private Quaternion m_BasicLocalRotation;

    [HideInInspector]
    public ParticuleSystemController m_FxRankUp;

    private void Awake()
    {
        m_Transform = transform;
        m_Camera = GetComponentInChildren<Camera>();
        // Runs before the FSM subscription so the basic pose exists before any phase change;
        // m_CameraIndex must be a valid index into m_CameraSettings.
        SetUpBasicSettings(m_CameraIndex);
        // Overrides any inspector value for the look-direction speed.
        m_RotationSpeed = 3f;

        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += GamePhaseChange;
        m_FxRankUp = GetComponentInChildren<ParticuleSystemController>();
    }

    private void SetUpBasicSettings(int _CameraIndex)
    {
        m_BasicLocalPosition = m_CameraSettings[_CameraIndex].m_Position;
        // Vertical rotation pitches the child camera about X, while horizontal rotation yaws the
        // holder about Y.
        m_BasicLocalRotation = Quaternion.Euler(new Vector3(m_CameraSettings[_CameraIndex].m_VerticalRotation, 0, 0));
        m_BasicLocalHolderRotation = Quaternion.Euler(new Vector3(0, m_CameraSettings[_CameraIndex].m_HorizontalRotation, 0));
		
        // Direction-following is enabled only for a horizontal rotation of zero or less: for
        // example, -30 enables it and 15 disables it.
        m_CameraLookDirection = m_CameraSettings[_CameraIndex].m_HorizontalRotation <= 0;
    }

    private void GamePhaseChange(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                // Only the camera's local y is replaced, keeping its local x and z; the rotation
                // read here is overwritten entirely.
                Vector3 position = m_Camera.transform.localPosition;
                Quaternion rotation = m_Camera.transform.localRotation;
                
                rotation = Quaternion.Euler(0.6f, 0, 0);
                position.y = 24.87f;
                
                m_Camera.transform.localPosition = position;
                m_Camera.transform.localRotation = rotation;
            
                break;
            case GamePhase.SHOP:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.position = new Vector3(0.9f, -1.4f, -411.5f);
                m_Camera.transform.localPosition = new Vector3(-1, 5.8f, -78.7f);
                m_Camera.transform.localRotation = Quaternion.Euler(21.5f, 2.2f, 0);
                break;
            case GamePhase.KICKOFF:
                // Restores the basic pose computed by SetUpBasicSettings.
                transform.localRotation = m_BasicLocalHolderRotation;
                m_Camera.transform.localPosition = m_BasicLocalPosition;
                m_Camera.transform.localRotation = m_BasicLocalRotation;
                break;
            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.position = new Vector3(0, 0, -60);
                m_Camera.transform.localPosition = new Vector3(-1f, 4f, -155.8f);
                m_Camera.transform.localRotation = Quaternion.Euler(-7.81f, 2.2f, 0);
                break;
            default:
                // Any other phase centers the holder on the ball's Flat position with a fixed yaw,
                // a raised height and a pitch, keeping the camera's local x and z.
                transform.position = m_Ball.transform.position.Flat();
                transform.localRotation = Quaternion.Euler(0, 230, 0);
                Vector3 cameraLocalPosition = m_Camera.transform.localPosition;
                Quaternion cameraLocalRotation = m_Camera.transform.localRotation;

                cameraLocalPosition.y = 35f;
                cameraLocalRotation = Quaternion.Euler(10, 0, 0);

                m_Camera.transform.localPosition = cameraLocalPosition;
                m_Camera.transform.localRotation = cameraLocalRotation;
                break;
        }
    }

    private void FixedUpdate()
    {
        if (m_Player)
        {
            if (m_FsmManager.currentPhase == GamePhase.KICKOFF || m_FsmManager.currentPhase == GamePhase.GAME_MODE_BREAK)
            {
                // A player whose body is moving is followed at m_SpeedMax, and an idle one at
                // m_SpeedMin.
                float speed = !m_Player.m_MoveSystem.m_PhysicBody.MovementActive ? m_SpeedMin : m_SpeedMax;

                // The lerp factor is fixedDeltaTime × speed. With a 0.02 s step, a speed of 10
                // closes 20% of the remaining gap per step and 1.5 closes 3%, so the holder eases
                // in instead of snapping.
                Vector3 position = Vector3.Lerp(m_Transform.position, m_Player.transform.position.Flat(), Time.fixedDeltaTime * speed);
                m_Transform.position = position;

                // CameraLookAtDirection returns outside KICKOFF, so during GAME_MODE_BREAK only
                // the position follow applies.
                if(m_CameraLookDirection)
                    CameraLookAtDirection();
            }
        }
    }

    private void Update()
    {
        // GoldenGoal Camera Rotation
        if (m_FsmManager.currentPhase == GamePhase.TOUCHDOWN || m_FsmManager.currentPhase == GamePhase.OVERTIME)
        {
            // Unscaled time keeps the orbit and ball follow independent of Time.timeScale. The
            // holder turns about its local up axis at m_TouchdownRotationSpeed degrees per second.
            m_Transform.rotation *= Quaternion.AngleAxis(Time.unscaledDeltaTime * m_TouchdownRotationSpeed, Vector3.up);
            Vector3 position = Vector3.Lerp(m_Transform.position, m_Ball.transform.position.Flat(), Time.unscaledDeltaTime * m_SpeedMax);
            m_Transform.position = position;
        }
    }

    private void CameraLookAtDirection()
    {
        if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
            return;
        
        Vector3 direction = m_Player.m_MoveSystem.m_PhysicBody.DesiredDirection;
        // The target is the basic camera position plus 20 units along the desired direction,
        // turned by the holder's basic yaw. A zero direction normalizes to zero, so the camera
        // eases back to the basic position.
        Vector3 targetDirection = m_BasicLocalPosition + m_BasicLocalHolderRotation * (direction.normalized * (m_LookDistanceDirection));
        // With the speed of 3 set in Awake, the factor is about 0.02 × 3 × 0.3 = 0.018 per step,
        // giving a slow drift.
        m_Camera.transform.localPosition = Vector3.Lerp(m_Camera.transform.localPosition, targetDirection, Time.fixedDeltaTime * m_RotationSpeed * 0.3f);
    }
}
