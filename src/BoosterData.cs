/*
 * Asset with a boost on/off flag and speed, inactive at 150 by default.
 */
using UnityEngine;

[ CreateAssetMenu( menuName = "Data/Physic/Booster", fileName = "BoosterData" ) ]
public class BoosterData : ScriptableObject
{
    public bool m_IsBoostActive = false;
    public float m_Speed = 150f;
}
