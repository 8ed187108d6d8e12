/*
 * Marks where the ball is for the player in m_Player, and is active only during KICKOFF. Each
 * frame it builds the camera's near-plane corners, projects them onto the ground plane, and checks
 * whether the flat segment from the player to the ball crosses the bottom, right or left edge of
 * that ground footprint. If it does, a screen-space icon is drawn at the crossing, pushed one icon
 * size inward. Otherwise a ground marker sits under a loose ball, and nothing shows while someone
 * holds it. The icon's colour follows the holder's team, using colours that SetColor keeps up to
 * date.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DradenoMaths;

public class BallHUD : MonoBehaviour {

    public Player m_Player;
    [SerializeField] private Color m_NeutralColor;
    [SerializeField] private Color m_TeamAColor;
    [SerializeField] private Color m_TeamBColor;
    [SerializeField] private Transform m_GroundSignTransform = null;
    [SerializeField] private Image m_HUDSignVisual = null;
    /// <summary>
    /// Set by IsBallOutOfSight each frame and subtracted from the icon's screen position to move it
    /// inside the edge that was crossed.
    /// </summary>
    private Vector2 m_ScreenSideOffset;
    private MeshRenderer m_GroundSignVisual = null;
    private Ball m_Ball;
    private FSMManager m_FsmManager;
    private Camera m_Camera;
    /// <summary>
    /// Near-plane corners in world space, ordered bottom-right, bottom-left, top-right, top-left;
    /// m_FloorClipPoints keeps the same order after projection.
    /// </summary>
    private Vector3[] m_CameraClipPoints;
    private Vector3[] m_FloorClipPoints;
    private float m_HudSize;
    private InventoryManager m_InventoryManager;
    private PlayerManager m_PlayerManager;
    /// <summary>
    /// Raises the two bottom corners in near-plane units, moving the tested bottom edge up the
    /// screen.
    /// </summary>
    [SerializeField] private float m_offsetBot;

    private void Awake()
    {
        m_GroundSignVisual = GetComponentInChildren<MeshRenderer>();
        m_Camera = Camera.main;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;

        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
        
        m_Ball = SingletonMB<Ball>.Instance;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
        
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;

        // Icon size is a fraction of screen width, for example 1100 px wide gives 100 px; the same
        // size sets the inward offset.
        m_HudSize = Screen.width / 11f;
        m_HUDSignVisual.rectTransform.sizeDelta = Vector2.one * m_HudSize;

    }
    
    private void OnTeamColorChanged( TeamColorData _Newcolor )
    {
        // Only Team A's colour follows the inventory choice here.
        SetColor(Team.A, _Newcolor.m_TeamDarkColor);
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        // Only active in KICKOFF; both team colours are refreshed each kickoff from the player manager.
        this.gameObject.SetActive(_Gamephase == GamePhase.KICKOFF);
        if (_Gamephase == GamePhase.KICKOFF) { SetColor(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor); SetColor(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor); }
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        // Colours stored by SetColor reach the icon only at the next holder change, since this
        // handler is what applies them.
        if ( !_Holder ){ this.m_HUDSignVisual.color = this.m_NeutralColor; return;}

        if (_Holder.Team == Team.A)  { this.m_HUDSignVisual.color = this.m_TeamAColor; }
        if (_Holder.Team == Team.B)  { this.m_HUDSignVisual.color = this.m_TeamBColor; }
    }

    private void Update()
    {
        bool _IsInSight;
        Vector3 _GroundPosition = this.GroundPositionInSight(out _IsInSight);
        if (!_IsInSight)
        {
            this.m_GroundSignTransform.gameObject.SetActive(false);
            this.m_HUDSignVisual.gameObject.SetActive(true);

            Vector2 _Pos = m_Camera.WorldToScreenPoint(_GroundPosition);
            // Example: with a 100 px icon and a right-edge crossing at screen (1090, 400), the
            // offset is (100, 0) and the icon sits at (990, 400).
            this.m_HUDSignVisual.transform.position = _Pos - this.m_ScreenSideOffset;
        }
        else if (m_Ball.Holder == null)
        {
            this.m_GroundSignTransform.gameObject.SetActive(true);
            this.m_HUDSignVisual.gameObject.SetActive(false);

            this.m_GroundSignTransform.position = _GroundPosition;
        }
        else
        {
            this.m_GroundSignTransform.gameObject.SetActive(false);
            this.m_HUDSignVisual.gameObject.SetActive(false);
        }
    }

    private Vector3 GroundPositionInSight( out bool _IsInSight )
    {
        Vector3 _CameraPosition = m_Camera.transform.position;

        Vector3 _IntersectPosition = Vector3.zero;
        UpdateCameraClipPoints(_CameraPosition, m_Camera.transform.rotation, ref m_CameraClipPoints);
        UpdateGroundClipPoints(_CameraPosition,  ref m_FloorClipPoints);

        Vector3 _PositionRet;
        
        // A Ragdoll or Bumped player is treated as seeing the ball, so no edge icon appears then.
        if ( this.IsBallOutOfSight(ref _IntersectPosition) && m_Player.State != MoveState.Ragdoll && m_Player.State != MoveState.Bumped)
        {
            _IsInSight = false;
            _PositionRet = _IntersectPosition;
        }
        else
        {
            _IsInSight = true;
            _PositionRet = this.m_Ball.transform.position.Flat();
        }
        
        return _PositionRet;
    }

    private bool IsBallOutOfSight(ref Vector3 _Intersection)
    {
        float _Z = this.m_HudSize;
        float _X = this.m_HudSize;

        // reset value
        m_ScreenSideOffset = Vector2.zero;
        
        // Edges are tested bottom, right, left in that order and the first hit wins; the top edge
        // is not tested. A zero vector result is treated as no crossing.
        _Intersection = this.GetCameraGroundEdgeIntersection(m_FloorClipPoints[0], m_FloorClipPoints[1], Color.red);
        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.down * _X;
            return true;
        }
        _Intersection = this.GetCameraGroundEdgeIntersection(m_FloorClipPoints[0], m_FloorClipPoints[2], Color.blue);
        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.right * _Z;
            return true;
        }
        _Intersection = this.GetCameraGroundEdgeIntersection(m_FloorClipPoints[1], m_FloorClipPoints[3], Color.cyan);
        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.left * _Z;
            return true;
        }
        return false;
    }

    
    /// <summary> Check if the edge intersects the segment between the player and the ball </summary>
    private Vector3 GetCameraGroundEdgeIntersection(Vector3 _EdgePoint1, Vector3 _EdgePoint2, Color _SegmentColor)
    {
        Vector3 _IntersectPosition = Vector3.zero;
        Vector3 _BallFlatPosition = this.m_Ball.transform.position.Flat();
        Vector3 _PlayerFlatPosition = this.m_Player.transform.position.Flat();
        
        Geometry.AreLineSegmentsCrossing(_EdgePoint1, _EdgePoint2, _PlayerFlatPosition, _BallFlatPosition, out _IntersectPosition);
        return _IntersectPosition;
    }

    /// <summary> Update floor clip points by projecting the camera clip points onto the ground </summary>
    private void UpdateGroundClipPoints(Vector3 _CamPos, ref Vector3[] _IntoArray)
    {
        _IntoArray = new Vector3[4];
        for (int _I = 0; _I < m_CameraClipPoints.Length; _I++)
        {
            Vector3 _Direction = (m_CameraClipPoints[_I] - _CamPos).normalized;
            Vector3 _ResIntersect;
            
            // Intersects the ray from the camera through the corner with the horizontal plane
            // through the origin.
            Geometry.LinePlaneIntersection(out _ResIntersect, _CamPos, _Direction, Vector3.up, Vector3.zero);

            // A zero result is taken as no hit and the reversed ray is tried, which covers corners
            // whose ray points above the horizon.
            if ( _ResIntersect == Vector3.zero )
            {
                Geometry.LinePlaneIntersection(out _ResIntersect, _CamPos, -_Direction, Vector3.up, Vector3.zero);
            }
            
            _IntoArray[_I] = _ResIntersect;
        }
    }

    /// <summary> Generate Camera clip points from camera fov and type </summary>
    private void UpdateCameraClipPoints( Vector3 _CamPosition,  Quaternion _CamRotation,  ref Vector3[] _IntoArray )
    {
        if (!m_Camera) { return; }
        _IntoArray = new Vector3[4];

        float _Halffov = (m_Camera.fieldOfView / 2) * Mathf.Deg2Rad;
        float _Targetdist = m_Camera.nearClipPlane;

        // Calculate the dimensions of the near clipping plane
        float _HalfHeight = Mathf.Tan(_Halffov) * _Targetdist;
        float _HalfWidth = _HalfHeight * m_Camera.aspect;

        // Each corner is built in camera space at the near distance, rotated by the camera
        // rotation, then moved to the camera position.
        _IntoArray[0] = _CamRotation * new Vector3(_HalfWidth, -_HalfHeight + m_offsetBot, _Targetdist) + _CamPosition;
        _IntoArray[1] = _CamRotation * new Vector3(-_HalfWidth, -_HalfHeight + m_offsetBot, _Targetdist) + _CamPosition;
        _IntoArray[2] = _CamRotation * new Vector3(_HalfWidth, _HalfHeight, _Targetdist) + _CamPosition;
        _IntoArray[3] = _CamRotation * new Vector3(-_HalfWidth, _HalfHeight, _Targetdist) + _CamPosition;
    }

    private void SetColor(Team _Team, Color _Color)
    {
        // Team.Neutral and any other value are ignored.
        switch (_Team)
        {
            case Team.A:
                this.m_TeamAColor = _Color;
                break;
            case Team.B:
                this.m_TeamBColor = _Color;
                break;
        }
    }
}
