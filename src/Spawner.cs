using UnityEngine;

/// <summary>
/// A place where a player of a team starts and comes back at each kickoff.
/// </summary>
public class Spawner : MonoBehaviour
{
}
