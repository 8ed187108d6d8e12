/*
 * Turns mouse or single-touch drags into a unit direction and sends it every frame to a sibling
 * IDirectionController through OnMove.
 */
using UnityEngine;

public class TouchDirectionController : InputController
{
    private IDirectionController m_Controller;
    private Vector2 m_StartPosition;

    protected override void Awake()
    {
        base.Awake();
        // Assumes an IDirectionController on this object; without one Update throws every
        // frame.
        m_Controller = this.GetComponent<IDirectionController>();
    }

    private void Update()
    {
            if (Input.GetMouseButtonDown(0))
            {
                m_StartPosition = Input.mousePosition;
            }

            // Releasing also moves the anchor, so the direction is zero right after letting go and
            // later pointer motion is measured from the release point.
            if (Input.GetMouseButtonUp(0))
            {
                m_StartPosition = Input.mousePosition;
            }

        Vector2 dir = (Vector2)Input.mousePosition - m_StartPosition;

        // Normalizing discards drag length, and a zero offset stays zero.
        dir = dir.normalized;

        m_Controller.OnMove(dir);
    }
}
