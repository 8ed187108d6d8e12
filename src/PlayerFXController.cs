/*
 * Turns one player's gameplay events into visual, haptic and time effects: a direction arrow and
 * dash gauge during kickoff, run and sprint particles by movement state, a collision prefab, and
 * boost feedback on tackles and dodges. Nothing is wired until Initialize is called with the two
 * booster data sets; it finds the sibling Player, PhysicBody, DodgeDetector, Controller and
 * AnimatorController plus the FSM and FX singletons, then subscribes to their events.
 */
using UnityEngine;

using UnityEngine.UI;

public class PlayerFxController : MonoBehaviour
{
  // ===== Réferences ===== \\
  private FSMManager          m_FsmManager;
  private Player              m_Player;
  private PhysicBody          m_PhysicBody;
  private DodgeDetector       m_DodgeDetector;
  private Controller          m_InputController;
  private BoosterData         m_BumpBoosterData;
  private BoosterData         m_DodgeBoosterData;
  private AnimatorController  m_AnimatorController;
  private FXManager           m_FxManager;

  // ===== Movement FX ===== \\
  [Header("Movement FX")]
  [SerializeField]
  private Transform m_DirectionArrow;

  [SerializeField]
  private Image m_DashJauge;

  [SerializeField]
  private Animator m_DashJaugeAnimator;

  [SerializeField]
  private ParticleSystem m_FxRunning;
  [SerializeField]
  private ParticleSystem m_FxSprinting;
  [SerializeField]
  private ParticleSystem m_FxOverSpeed;
  [SerializeField]
  private ParticleSystem m_FxBoosting;

  [Header("Collision FX")]
  [SerializeField]
  private GameObject m_FxCollision;

  // ===== VARIABLES ===== \\
  private const float m_DashFillUpSpeed = 1F;

  public void Initialize(BoosterData _BumpBooster, BoosterData _DodgeBooster)
  {
    m_BumpBoosterData  = _BumpBooster;
    m_DodgeBoosterData = _DodgeBooster; 

    m_Player = GetComponent<Player>();
    m_PhysicBody = GetComponent<PhysicBody>();
    m_DodgeDetector = GetComponent<DodgeDetector>();

    m_FsmManager = SingletonMB<FSMManager>.Instance;
    m_InputController = GetComponent<Controller>();
    m_AnimatorController = GetComponent<AnimatorController>();
    m_FxManager = SingletonMB<FXManager>.Instance;

    m_Player.OnStateChange += OnStateChanged;
    m_DodgeDetector.OnDodge += OnDodge;
    m_PhysicBody.OnCollisionAnyDirection += OnCollisionFromAnyDirection;
    m_PhysicBody.OnTackleResult += OnTackleResult;
    m_InputController.OnDirectionReceived += OnDirectionReceived;
    m_InputController.OnInputUp += OnInputUp;
    m_AnimatorController.OnOverSpeed += OnOverSpeed;

    // Only a human player's arrow starts enabled; the over-speed effect always starts hidden and
    // only a human player ever shows it.
    m_DirectionArrow.gameObject.SetActive(m_Player.PlayerType == PlayerType.Human);
    m_FxOverSpeed.gameObject.SetActive(false);

  }

  public void DashJaugeDisplay(float _FillAmount)
  {
    m_DashJauge.fillAmount = _FillAmount;
  }

  public void DashReadyAnimation()
  {
    m_DashJaugeAnimator.Play("IsReady");
  }
  private void OnOverSpeed(bool _IsOverSpeed)
  {
    if (m_Player.PlayerType == PlayerType.Human)
    {
      m_FxOverSpeed.gameObject.SetActive(_IsOverSpeed);
    }
  }

  private void OnInputUp(UnityEngine.Vector2 _ScreenPos)
  {
    m_DirectionArrow.gameObject.SetActive(false);
  }

  private void OnDirectionReceived(Vector2 _Direction)
  {
    // Outside kickoff, or for an AI player, direction input changes neither the arrow nor the
    // gauge.
    if (m_FsmManager.currentPhase == GamePhase.KICKOFF)
    {
      if (m_Player.PlayerType == PlayerType.Human)
      {
        ArrowRotation();
      }
    }

  }

  private void OnTackleResult(CollisionData _CollisionData, TackleResult _Result)
  {
    if (_Result == TackleResult.Success)
    {
      // Boost feedback needs both the active boost flag and the matching cohort string; a failed
      // tackle plays nothing.
      if (m_BumpBoosterData.m_IsBoostActive && DradenoSauce.GetPlayerCohort() == "WithBumpBoost")
      {
        m_FxBoosting.Play();
        m_FxManager.SlowTime(0.1F);
      }
    }
  }

  private void OnCollisionFromAnyDirection(CollisionData _CollisionData)
  {
    // A new instance is spawned at the player's position on every collision; nothing here removes
    // it.
    Instantiate(m_FxCollision, transform.position, Quaternion.identity);
  }

  private void OnDodge(Player _Dodger)
  {
    // Same rule as for tackles with its own cohort string, plus a heavy haptic pulse.
    if (m_DodgeBoosterData.m_IsBoostActive && DradenoSauce.GetPlayerCohort() == "WithDodgeBoost")
    {
      HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);
      m_FxBoosting.Play();
      m_FxManager.SlowTime(0.1F);
    }
  }

  private void OnStateChanged(MoveState _State)
  {
    // Reacts only when the announced state differs from the player's State as read at that moment,
    // so a repeated state is ignored.
    if (_State == m_Player.State)
    {
      return;
    }

    // Ragdoll and Bumped stop both trails, Run keeps only the running one, BallHolder and Sprint
    // show both; any other state leaves them as they were.
    switch (_State)
    {
      case MoveState.Ragdoll:
        m_FxRunning.gameObject.SetActive(false);
        m_FxSprinting.gameObject.SetActive(false);
        break;
      case MoveState.Bumped:
        m_FxRunning.gameObject.SetActive(false);
        m_FxSprinting.gameObject.SetActive(false);
        break;
      case MoveState.BallHolder:
        m_FxRunning.gameObject.SetActive(true);
        m_FxSprinting.gameObject.SetActive(true);
        break;
      case MoveState.Run:
        m_FxRunning.gameObject.SetActive(true);
        m_FxSprinting.gameObject.SetActive(false);
        break;
      case MoveState.Sprint:
        m_FxRunning.gameObject.SetActive(true);
        m_FxSprinting.gameObject.SetActive(true);
        break;
      default:
        break;
    }
  }

  private void ArrowRotation()
  {
    m_DirectionArrow.gameObject.SetActive(true);

    // The arrow faces the desired direction, then is turned 90 degrees around its own x axis.
    m_DirectionArrow.transform.rotation = Quaternion.LookRotation(m_PhysicBody.DesiredDirection, Vector3.up);
    m_DirectionArrow.transform.rotation *= Quaternion.Euler(90, 0, 0);

    // If called once a frame, the gauge fills at one unit per second, about 0.017 per frame at 60
    // fps; Image clamps fillAmount at 1.
    m_DashJauge.fillAmount += m_DashFillUpSpeed * Time.deltaTime;
  }
}
