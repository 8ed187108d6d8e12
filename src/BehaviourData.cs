/*
 * Per-situation AI states: DefineBehaviourState picks holder or support for the ball's team,
 * defence otherwise, neutral when nobody holds it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Behaviour", fileName = "NewBehaviourData")]
public class BehaviourData : ScriptableObject
{
    [Header("My Team has the ball")]
    public BState m_BallHolderBehaviour;
    public BState m_SupportHolderBehaviour;

    [Header("Their Team has the ball")]
    public BState m_DefenceBehaviour;
    
    [Header("Noone has the ball")]
    public BState m_NeutralBehaviour;
}
