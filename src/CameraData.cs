/*
 * Asset describing a camera placement: a position, a horizontal angle from 0 to 360 and a vertical
 * angle from 46 to 80 degrees.
 */
using UnityEngine;

[ CreateAssetMenu( menuName ="Data/Camera", fileName = "CameraData" ) ]
public class CameraData : ScriptableObject
{
    public Vector3 m_Position;
    [ Range( 0f, 360f ) ]
    public float m_HorizontalRotation;
    [Range( 46f, 80f )]
    public float m_VerticalRotation = 46f;
}
