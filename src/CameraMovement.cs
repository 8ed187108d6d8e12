/*
 * Orbits its object around the world origin about the vertical axis at 75 degrees per second.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    void Start()
    {
       
    }

    void Update()
    {
        transform.RotateAround(Vector3.zero, Vector3.up, 75 * Time.deltaTime);
        
    }
}
