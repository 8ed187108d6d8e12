/*
 * A named team asset listing the PlayerData of its players.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Team", fileName = "TeamData")]
public class TeamData : ScriptableObject
{
    public string m_TeamName;
    public PlayerData[] Players;
}
