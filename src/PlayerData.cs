using UnityEngine;

// Scriptable object, with many variables linked to game tweaks
[CreateAssetMenu(menuName = "Data/IA/Player", fileName = "PlayerData")]
public class PlayerData : ScriptableObject
{
  /// <summary>
  /// Tuning asset that groups role, difficulty, movement and behaviour data for one player.
  /// </summary>
  public PlayerRole       m_Role;
  public string           m_PlayerName;
  public int              m_Difficulty;
  public CharacterData    m_MoveCaracs;

  public BehaviourData        m_Behaviour;
  public BehaviourCaracsData  m_BehaviourCaracs;
}
