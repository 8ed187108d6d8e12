/*
 * Logs a touchdown when a Ball enters this trigger, with the result judged by the team that owns
 * the area.
 */
using UnityEngine;

public class TouchDownArea : MonoBehaviour {

    public Team m_Team;

    private void OnTriggerEnter(Collider _Collider)
    {
        Ball ball = _Collider.GetComponent<Ball>();

        if (ball)
        {
            // A ball in team A's area counts as a defeat, and any other team value logs a victory.
            if(m_Team == Team.A)
            {
                Debug.Log("Defeat !");

            }
            else
            {
                Debug.Log("Victory !");
            }

            Debug.Log("TOUCHDOWN !");
        }
    }
}
