/*
 * Teleports the object straight to each tapped position, with no movement between taps.
 */
using UnityEngine;

public class Player_Tap : MonoBehaviour, ITapController
{
  // ==== Réferences ==== \\
  private Transform m_Transform;                                // Transform

  // ===== FONCTIONS UNITY ===== \\
  private void Awake()
  {
    m_Transform = transform;
  }

  public void OnTap(Vector3 _Pos)
  {
    m_Transform.position = _Pos;
  }
}
