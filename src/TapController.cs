using UnityEngine;

/// <summary>
/// A tap gives the world position on the ground under it.
/// </summary>
public class TapController : InputController
{
    private ITapController m_Controller;

    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<ITapController>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_Controller.OnTap(GroundPosition(Input.mousePosition));
        }
    }
}
