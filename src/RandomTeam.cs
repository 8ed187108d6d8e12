using UnityEngine;

/// <summary>
/// The behaviours and characters a random team draws from.
/// </summary>
[CreateAssetMenu(menuName = "Data/IA/RandomTeam", fileName = "RandomTeam")]
public class RandomTeam : ScriptableObject
{
    public BehaviourData[] m_TeamBehaviours;
    public CharacterData[] m_TeamCaracs;
}
