/*
 * Asset with two bump strengths, light defaulting to 10 and strong to 100.
 */
using UnityEngine;

[ CreateAssetMenu( menuName = "Data/Physic/BumpCarac", fileName = "BumpCaracData" ) ]
public class BumpCaracData : ScriptableObject
{
    public float m_LightBumpStrength = 10.0f;
    public float m_StrongBumpStrength = 100.0f;
}
