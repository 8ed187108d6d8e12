/*
 * Asset created from the editor menu that holds the idle and sprint speed values.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Data/State/Transition",fileName="StateTransitionData")]
public class StateTransitionData : ScriptableObject
{
    public float m_IdleSpeed = 0.0f;
    public float m_SprintSpeed = 85.0f;
}
