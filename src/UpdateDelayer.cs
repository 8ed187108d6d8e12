/*
 * Throttles a callback so it runs at most once per delay, timed with Time.time.
 */
using UnityEngine;

public class UpdateDelayer
{
    private readonly float m_UpdateDelay; //En secondes
    private float m_LastUpdateTime;
    public Vector2 m_LastDirection;

    /// <summary>
    /// The default delay is half a second.
    /// </summary>
    public UpdateDelayer()
    {
        m_UpdateDelay = 0.5f;
    }

    public UpdateDelayer(float _UpdateDelay)
    {
        m_LastDirection = Vector2.zero;
        m_UpdateDelay = _UpdateDelay;
    }

    private bool IsUpdateReady
    {
        // The check is strictly greater, so with a 0.5 delay a call exactly 0.5 s after the last
        // run is skipped and a call at 0.51 s runs.
        get { return Time.time - m_LastUpdateTime > m_UpdateDelay; }
    }

    public void Update(System.Action _Action)
    {
        if (IsUpdateReady == false)
        {
            return;
        }

        // The time is stored before the action runs, so each wait counts from the start of a run.
        m_LastUpdateTime = Time.time;
        _Action();
    }
}
