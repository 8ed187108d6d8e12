using UnityEngine;
using DradenoMaths;

/// <summary>
/// Base of the demo input controllers: each reads the screen input and drives the interface found
/// on its object.
/// </summary>
public class InputController : MonoBehaviour
{
    protected Camera m_Camera;

    protected virtual void Awake()
    {
        m_Camera = Camera.main;
    }

    /// <summary>
    /// The point of the ground (y = 0) under a screen position.
    /// </summary>
    protected Vector3 GroundPosition(Vector3 _ScreenPosition)
    {
        Ray l_Ray = m_Camera.ScreenPointToRay(_ScreenPosition);
        Vector3 l_Position;
        Geometry.LinePlaneIntersection(out l_Position, l_Ray.origin, l_Ray.direction, Vector3.up, Vector3.zero);
        return l_Position;
    }
}

public interface IPinchController
{
    void OnPinchIn(float _Offset);
    void OnPinchOut(float _Offset);
}

public interface IDirectionController
{
    void OnStartMove();
    void OnMove(Vector3 _Offset);
    void OnEndMove();
}

public interface IPositionController
{
    void OnStartMove(Vector3 _Pos);
    void OnMove(Vector3 _Offset);
    void OnEndMove(Vector3 _Pos);
}

public interface ISwipeController
{
    void OnStartMove(float _Pos);
    void OnMove(float _Offset);
    void OnEndMove(float _Pos);
}

public interface ITapController
{
    void OnTap(Vector3 _Pos);
}
