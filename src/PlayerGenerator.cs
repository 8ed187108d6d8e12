/*
 * Builds a CaracManager from four serialized tuning sets, giving each characteristic its minimum,
 * maximum, average and step value. Awake reads the same field from the Min, Max, Average and Step
 * assets in that order for every entry, so all eight references must be assigned in the inspector.
 */
using UnityEngine;

public class PlayerGenerator : MonoBehaviour
{
  [Header("Step")]
  [SerializeField]
  private MovementCaracData m_StepMove;
  [SerializeField]
  private BehaviourCaracsData m_StepBehaviour;

  [Header("Min")]
  [SerializeField]
  private MovementCaracData m_MinMove;
  [SerializeField]
  private BehaviourCaracsData m_MinBehaviour;

  [Header("Average")]
  [SerializeField]
  private MovementCaracData m_AverageMove;
  [SerializeField]
  private BehaviourCaracsData m_AverageBehaviour;

  [Header("Max")]
  [SerializeField]
  private MovementCaracData m_MaxMove;
  [SerializeField]
  private BehaviourCaracsData m_MaxBehaviour;

  // ---------- Refs ---------- \\
  private CaracManager m_CaracManager;

  /// <summary>
  /// The first array holds max speed, both angular speed bounds, acceleration and the
  /// defend-touchdown reaction time, each built with true as the last argument; entries are told
  /// apart only by their position in the array.
  /// </summary>
  void Awake ()
  {
    // Setup Caracs
    Carac[] l_NoMoveCaracs = new Carac[]
    {
      new Carac(m_MinMove.m_MaxSpeed,          m_MaxMove.m_MaxSpeed,          m_AverageMove.m_MaxSpeed,          m_StepMove.m_MaxSpeed,          true),
      new Carac(m_MinMove.m_AngularSpeedMin,   m_MaxMove.m_AngularSpeedMin,   m_AverageMove.m_AngularSpeedMin,   m_StepMove.m_AngularSpeedMin,   true),
      new Carac(m_MinMove.m_AngularSpeedMax,   m_MaxMove.m_AngularSpeedMax,   m_AverageMove.m_AngularSpeedMax,   m_StepMove.m_AngularSpeedMax,   true),
      new Carac(m_MinMove.m_Acceleration,      m_MaxMove.m_Acceleration,      m_AverageMove.m_Acceleration,      m_StepMove.m_Acceleration,      true),
      new Carac(m_MinBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime, m_StepBehaviour.m_DefendTouchDown.m_ReactionTime, true)
    };
    // Ball-carrying speed, angular speed and acceleration take true while the four behaviour
    // reaction times take false, so the defend-touchdown time sits in both arrays with opposite
    // flags; seven entries here against five in the first array.
    Carac[] l_WithMoveCaracs = new Carac[]
    {
      new Carac(m_MinMove.m_MaxSpeedWithBall,  m_MaxMove.m_MaxSpeedWithBall,  m_AverageMove.m_MaxSpeedWithBall,  m_StepMove.m_MaxSpeedWithBall,  true),
      new Carac(m_MinMove.m_AngularSpeedWithBall, m_MaxMove.m_AngularSpeedWithBall, m_AverageMove.m_AngularSpeedWithBall, m_StepMove.m_AngularSpeedWithBall, true),
      new Carac(m_MinMove.m_AccelerationWithBall, m_MaxMove.m_AccelerationWithBall, m_AverageMove.m_AccelerationWithBall, m_StepMove.m_AccelerationWithBall, true),
      new Carac(m_MinBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_MaxBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_AverageBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_StepBehaviour.m_DodgeNearestToSelf.m_ReactionTime, false),
      new Carac(m_MinBehaviour.m_BumpNearestToBall.m_ReactionTime, m_MaxBehaviour.m_BumpNearestToBall.m_ReactionTime, m_AverageBehaviour.m_BumpNearestToBall.m_ReactionTime, m_StepBehaviour.m_BumpNearestToBall.m_ReactionTime, false),
      new Carac(m_MinBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime, m_StepBehaviour.m_DefendTouchDown.m_ReactionTime, false),
      new Carac(m_MinBehaviour.m_StraightToBall.m_ReactionTime, m_MaxBehaviour.m_StraightToBall.m_ReactionTime, m_AverageBehaviour.m_StraightToBall.m_ReactionTime, m_StepBehaviour.m_StraightToBall.m_ReactionTime, false)
    };
    // Link to CaracManager
    m_CaracManager = new CaracManager(l_NoMoveCaracs, l_WithMoveCaracs);
  }
}
