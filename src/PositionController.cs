/*
 * Turns left-button input into ground positions for the IPositionController on the same object.
 * Press and release pass the position, and holding passes the ground offset since the last frame.
 */
using UnityEngine;

/// <summary>
/// Press, drag and release, in world positions on the ground.
/// </summary>
public class PositionController : InputController
{
    private IPositionController m_Controller;
    private Vector3 m_LastPosition;

    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<IPositionController>();
    }

    void Update()
    {
        Vector3 l_Position = GroundPosition(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            m_Controller.OnStartMove(l_Position);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_Controller.OnEndMove(l_Position);
        }
        else if (Input.GetMouseButton(0))
        {
            m_Controller.OnMove(l_Position - m_LastPosition);
        }

        // Stored every frame, pressed or not, so the first drag offset is measured from the press
        // frame.
        m_LastPosition = l_Position;
    }
}
