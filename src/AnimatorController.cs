using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Plays the skin's animation for the move state at the body's speed, and tells when the speed goes
/// past its overall maximum and back.
/// </summary>
public class AnimatorController : MonoBehaviour
{
    public UnityAction<bool> OnOverSpeed = delegate { };

    private Player m_Player;
    private PhysicBody m_PhysicBody;
    private bool m_IsOverSpeed;

    private void Awake()
    {
        m_Player = GetComponent<Player>();
        m_PhysicBody = GetComponent<PhysicBody>();
    }

    private void Update()
    {
        Animator l_Animator = m_Player.SkinController.Animator;
        if (l_Animator)
        {
            l_Animator.speed = m_PhysicBody.MaxSpeed > 0f ? Mathf.Max(0.2f, m_PhysicBody.Speed / m_PhysicBody.MaxSpeed) : 1f;
            l_Animator.Play(m_Player.State.ToString());
        }

        bool l_IsOverSpeed = m_PhysicBody.Speed > m_PhysicBody.OverallMaxSpeed;
        if (l_IsOverSpeed != m_IsOverSpeed)
        {
            m_IsOverSpeed = l_IsOverSpeed;
            OnOverSpeed.Invoke(l_IsOverSpeed);
        }
    }
}
