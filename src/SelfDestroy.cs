/*
 * Destroys its GameObject once more than m_Delay seconds of scaled game time have passed since
 * Awake.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    private float m_Time;
    public float m_Delay = 1f;

    void Awake()
    {
        m_Time = Time.time;
    }

    void Update()
    {
        if (Time.time - m_Time > m_Delay)
        {
            Destroy(gameObject);
        }
    }
}
