/*
 * Collects the Spawner components under each team's spawner parent once in Awake and hands out the
 * cached arrays for each team.
 */
using UnityEngine;


public class TeamSpawnManager : SingletonMB<TeamSpawnManager>
{
    [SerializeField]
    private GameObject m_TeamASpawners;
    [SerializeField]
    private GameObject m_TeamBSpawners;

    private Spawner[] m_TeamASpawns;
    private Spawner[] m_TeamBSpawns;


    void Awake()
    {
        // This finds only active components, and it includes any Spawner on the parent itself.
        m_TeamASpawns = m_TeamASpawners.GetComponentsInChildren<Spawner>();
        m_TeamBSpawns = m_TeamBSpawners.GetComponentsInChildren<Spawner>();
    }

    public Spawner[] Spawns(Team _Team)
    {
        // Any value other than Team.A returns team B's spawners.
        return _Team == Team.A ? m_TeamASpawns : m_TeamBSpawns;
    }
}
