/*
 * Logs each 2D collision's object name, bounces off the object named "Platform (8)" with an upward
 * impulse of 20 and a success haptic, and plays a medium haptic on anything else.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{

	void Start()
    {
        
	}

    void Update()
    {
		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.name == "Platform (8)")
        {    
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 20), ForceMode2D.Impulse);
            HapticFeedback.DoHaptic(HapticFeedback.NotificationType.Success);
        }
        else
        {
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);
        }
    }
}
