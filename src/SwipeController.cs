/*
 * Feeds horizontal mouse movement to the ISwipeController on the same object. Press and release
 * pass the raw screen x. While the button is held, it passes the change in x since the last frame
 * times m_Sensitivity.
 */
using UnityEngine;

/// <summary>
/// Horizontal drags: the offset of each frame, scaled by the sensitivity.
/// </summary>
public class SwipeController : InputController
{
    private ISwipeController m_Controller;
    private float m_LastPosition;

    [Range(0.001f, 0.1f)]
    public float m_Sensitivity = 0.01f;

    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<ISwipeController>();
    }

    void Update()
    {
        float l_Position = Input.mousePosition.x;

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
            // A 50-pixel move at sensitivity 0.01 passes 0.5.
            m_Controller.OnMove((l_Position - m_LastPosition) * m_Sensitivity);
        }

        m_LastPosition = l_Position;
    }
}
