using UnityEngine;

public class PlayerController : Controller
{
  // === Constantes === \\

  // The ratio between the dead zone and the screen's width
  private const float c_DeadZoneScreenWidthPercent = 0.03f;
  // === Other Variables === \\
  private float m_SqrDeadZone;

  // === Reference === \\
  private Camera m_Camera;

  private Vector2 m_StartPosition;


  private void Awake()
  {
    m_Camera = Camera.main;

    // Calculate the square of the dead zone length in pixels
    m_SqrDeadZone = DefineSqrDeadZone();
  }

  /// <summary>
  /// At 3% of the screen width, a 1080-pixel screen gives a dead zone of 32.4 pixels, stored
  /// squared as about 1050 for comparison.
  /// </summary>
  private float DefineSqrDeadZone()
  {
    float l_DeadZoneSize = c_DeadZoneScreenWidthPercent * Screen.width;
    return Mathf.Pow(l_DeadZoneSize, 2.0f); 
  }

  protected override void GetInputDirection()
  {
    if (Input.GetMouseButtonDown(0))
    {
      m_StartPosition = Input.mousePosition;
      OnInputDown.Invoke(Input.mousePosition);
    }

    if(Input.GetMouseButtonUp(0))
    {
      // The start is reset on release too, so a stale press origin never feeds the next drag.
      m_StartPosition = Input.mousePosition;
      OnInputUp.Invoke(Input.mousePosition);
    }

    if (Input.GetMouseButton(0))
    {
      // The drag is measured from the press point, so holding still past the dead zone keeps
      // sending the same direction.
      var l_InputAxes = (Vector2)Input.mousePosition - m_StartPosition;

        // Return early if the length is not enough
        if (l_InputAxes.sqrMagnitude <= m_SqrDeadZone)
          return;

        l_InputAxes = l_InputAxes.normalized;

      //Rotation
      Vector3 l_Temp = m_Camera.transform.rotation * new Vector3(l_InputAxes.x, 0, l_InputAxes.y);
      OnDirectionReceived.Invoke(l_Temp.ToVector2());

    }

    }
}
