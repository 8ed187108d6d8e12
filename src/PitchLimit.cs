/*
 * Builds an invisible box around the pitch out of child box colliders and bumps any player that
 * touches a wall back toward the middle. Awake fixes the size and lays out the walls; the trigger
 * then sets position, speed, direction and state on the player in one step.
 */
using UnityEngine;

public class PitchLimit : MonoBehaviour
{
  private Vector3 m_PitchLimits;                          // Pitch limits(Width, Height, Length)
  private BoxCollider[] m_Colliders;                      // Collider to block player if out

  [SerializeField]
  private bool m_DisplayDebug;                            // Display Debug

  // ===== FONCTIONS ===== \\

  private void Awake()
  {
    // Collider
    m_Colliders = GetComponentsInChildren<BoxCollider>();

    // Pitch - size
    m_PitchLimits = new Vector3(622, 100, 1300);
    // Initialize needs at least five BoxColliders on this object or its children, in the order the
    // walls are assigned below.
    Initialize(m_PitchLimits.x, m_PitchLimits.y, m_PitchLimits.z);
  }

  /// <summary>
  /// Centres are local offsets of half a dimension: with 622, 100, 1300 the side walls sit at x =
  /// ±311, the end walls at z = ±650 and the top at y = 50, each one unit thick; no wall is placed
  /// below.
  /// </summary>
  public void Initialize(float _X, float _Y, float _Z)
  {
    m_Colliders[0].center = Vector3.right * _X / 2;
    m_Colliders[0].size   = new Vector3(1, _Y, _Z);

    m_Colliders[1].center = Vector3.left * _X / 2;
    m_Colliders[1].size   = new Vector3(1, _Y, _Z);

    m_Colliders[2].center = Vector3.forward * _Z / 2;
    m_Colliders[2].size   = new Vector3(_X, _Y, 1);

    m_Colliders[3].center = Vector3.back * _Z / 2;
    m_Colliders[3].size   = new Vector3(_X, _Y, 1);

    m_Colliders[4].center = Vector3.up * _Y / 2;
    m_Colliders[4].size   = new Vector3(_X, 1, _Z);
  }

  private void OnDrawGizmos()
  {
    if (!m_DisplayDebug)
      return;

    // Draw gizmos only in the Editor
    Gizmos.color = Color.red;
    Gizmos.DrawWireCube(Vector3.zero, m_PitchLimits);
  }

  private void OnTriggerEnter(Collider _Other)
  {
    // Player check
    Player l_Player = _Other.gameObject.GetComponent<Player>();
    if (l_Player)
    {
      Vector3 l_PlayerPos = l_Player.transform.position;
      // The push is along x only, toward zero: a player at x = -305 moves to -295, one at 305 to
      // 295.
      l_PlayerPos.x += l_PlayerPos.x <= 0 ? 10.0F : -10.0F;

      // Bumped from the pitch limit
      l_Player.transform.position = l_PlayerPos;

      l_Player.m_MoveSystem.m_PhysicBody.Speed          = 30;
      l_Player.m_MoveSystem.m_PhysicBody.BumpDirection  = -l_Player.m_MoveSystem.m_PhysicBody.Direction;
      l_Player.m_MoveSystem.m_PhysicBody.BumpSpeed      = 100.0F;
      l_Player.State = MoveState.Bumped;
    }
  }
}
