/*
 * Turns this object every frame to face the main camera, whose transform is cached once in Awake;
 * a missing camera is logged.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    private Transform m_Camera;
    private Transform m_Transform;

    private void Awake()
    {
        m_Transform = transform;
        Camera camera = Camera.main;
        if (camera)
            m_Camera = camera.transform;
        else
            Debug.LogError("Look at camera | Can't find camera");
    }

    private void Update()
    {
        m_Transform.LookAt(m_Camera);    
    }
}
