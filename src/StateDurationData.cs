/*
 * Asset created from the editor menu that holds the bump, ragdoll and dodge duration values.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Data/State/Duration",fileName="StateDurationData")]
public class StateDurationData : ScriptableObject
{
    public float m_BumpDuration = 0.5f;
    public float m_RagDollDuration = 2.0f;
    public float m_DodgeDuration = 1.0f;
}
