/*
 * Holds a character's movement tuning as an asset, with separate speed, turning and acceleration
 * values for when it carries the ball.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Physic/MovementCarac", fileName = "MovementCaracData")]
public class MovementCaracData : ScriptableObject
{
    public float m_MaxSpeed = 60f;
    public float m_AngularSpeedMin = 2f;
    public float m_AngularSpeedMax = 8f;
    public float m_Acceleration = 3f;
    public float m_Deceleration = 3f;
    public float m_MaxSpeedWithBall = 55f;
    public float m_AngularSpeedWithBall = 5f;
    public float m_AccelerationWithBall = 3f;
}
