using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Team", fileName = "TeamData")]
public class TeamData : ScriptableObject
{
    public string m_TeamName;
    public PlayerData[] Players;
}

/// <summary>
/// The behaviours and characters a random team draws from.
/// </summary>
[CreateAssetMenu(menuName = "Data/IA/RandomTeam", fileName = "RandomTeam")]
public class RandomTeam : ScriptableObject
{
    public BehaviourData[] m_TeamBehaviours;
    public CharacterData[] m_TeamCaracs;
}

[CreateAssetMenu(menuName = "Data/Physic/MovementCarac", fileName = "MovementCaracData")]
public class MovementCaracData : ScriptableObject
{
    public float m_MaxSpeed = 60f;
    public float m_AngularSpeedMin = 2f;
    public float m_AngularSpeedMax = 8f;
    public float m_Acceleration = 3f;
    public float m_Deceleration = 3f;
    public float m_MaxSpeedWithBall = 55f;
    public float m_AngularSpeedWithBall = 5f;
    public float m_AccelerationWithBall = 3f;
}

/// <summary>
/// A place where a player of a team starts and comes back at each kickoff.
/// </summary>
public class Spawner : MonoBehaviour
{
}

/// <summary>
/// Something that can play a celebration animation.
/// </summary>
public interface Celebration
{
    void PlayAnimation(string _Animation);
}
