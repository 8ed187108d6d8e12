/*
 * Moves the object on the ground plane from a 2D offset; start and end of a move do nothing.
 */
using UnityEngine;

public class Player_Direction : MonoBehaviour, IDirectionController
{
  // ===== CONSTANTES ===== \\
  private const float c_Speed = 10.0F;                            // Speed

  // ==== Réferences ==== \\
  private Transform   m_Transform;                                // Transform

  // ===== FONCTIONS UNITY ===== \\
  private void Awake()
  {
    m_Transform = transform;
  }

  public void OnStartMove()
  {
    // Nothing
  }

  public void OnMove(Vector3 _Offset)
  {
    // Offset y drives world z and z is ignored, at 10 units per second: (1, 0.5) over 0.02 s moves
    // by (0.2, 0, 0.1).
    m_Transform.position += new Vector3(_Offset.x, 0.0F, _Offset.y) * c_Speed * Time.deltaTime;
  }

  public void OnEndMove()
  {
    // Nothing
  }
}
