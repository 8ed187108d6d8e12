/*
 * Slides the object along x only, from a position captured in Awake.
 */
using UnityEngine;

public class Player_Swipe : MonoBehaviour, ISwipeController
{
  // ==== Réferences ==== \\
  private Transform   m_Transform;                                // Transform

  // ==== VARIABLES ==== \\
  private Vector3     m_PosBuffer;

  // ===== FONCTIONS UNITY ===== \\
  private void Awake()
  {
    m_Transform = transform;
    m_PosBuffer = m_Transform.position;
  }

  public void OnEndMove(float _Pos)
  {
    // Nothing
  }

  public void OnMove(float _Offset)
  {
    // The buffer, not the transform, accumulates offsets, so y and z stay at their Awake values
    // and outside moves get overwritten.
    m_PosBuffer.x           += _Offset;
    m_Transform.position    = m_PosBuffer;
  }

  public void OnStartMove(float _Pos)
  {
    // Nothing
  }
}
