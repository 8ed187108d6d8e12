/*
 * Turns a two-finger touch into pinch events: each frame it compares the fingers' distance now
 * with their distance one frame earlier and passes the scaled change to the IPinchController on
 * the same object.
 */
using UnityEngine;

public class PinchController : InputController
{

    private IPinchController m_Controller;

    [Range(0.01f, 0.5f)]
    public float m_Sensitivity = 0.01f;

    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<IPinchController>();
    }

    void Update()
    {
        // Any other touch count sends nothing, and an unchanged distance calls neither handler.
        if (Input.touchCount == 2)
        {
            var t1 = Input.GetTouch(0);
            var t2 = Input.GetTouch(1);

            var lastDist = Vector2.Distance(LastFramePosition(t1), LastFramePosition(t2));
            var currentDist = Vector2.Distance(t1.position, t2.position);

            // Positive means the fingers moved apart, negative means together. 100 px last frame
            // and 120 px now give 20, times 0.01 = 0.2 pinch out.
            var offset = currentDist - lastDist;

            if (offset < 0)
            {
                m_Controller.OnPinchIn(Mathf.Abs(offset) * m_Sensitivity);
            }
            else if (offset > 0)
            {
                m_Controller.OnPinchOut(Mathf.Abs(offset) * m_Sensitivity);
            }
        }
    }

    /// <summary>
    /// Rebuilds the previous-frame position by undoing the touch's movement since then.
    /// </summary>
    private Vector2 LastFramePosition(Touch _Touch)
    {
        return _Touch.position - _Touch.deltaPosition;
    }
}
