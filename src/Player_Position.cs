/*
 * Snaps the object to the given position at the start and end of a move, and in between adds each
 * offset unchanged.
 */
using UnityEngine;

public class Player_Position : MonoBehaviour, IPositionController
{
  // ==== Réferences ==== \\
  private Transform         m_Transform;                                // Transform

  // ===== FONCTIONS UNITY ===== \\
  private void Awake()
  {
    m_Transform = transform;
  }

  public void OnStartMove(Vector3 _Pos)
  {
    m_Transform.position = _Pos;
  }

  public void OnMove(Vector3 _Offset)
  {
    m_Transform.position += _Offset;
  }

  public void OnEndMove(Vector3 _Pos)
  {
    m_Transform.position = _Pos;
  }
}
