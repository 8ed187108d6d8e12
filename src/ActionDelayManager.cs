/*
 * Runs callbacks after a delay. DelayAction wraps each callback in an ActionDelay, adds it to a
 * list and returns it as a handle. Every frame, Update ticks each delay with scaled or unscaled
 * frame time, then removes the ones that have fired. A delay fires once, either when its countdown
 * reaches zero or earlier through SkipDelayer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One delayed call. With update it counts the game's scaled time, without it real time.
/// </summary>
public class ActionDelay
{
    private float m_Remaining;
    private System.Action m_OnAction;
    private bool m_WithUpdate;

    public bool IsDone { get; private set; }

    public ActionDelay(float _FixedLenthSeconds, System.Action _OnAction, bool _WithUpdate)
    {
        m_Remaining = _FixedLenthSeconds;
        m_OnAction = _OnAction;
        m_WithUpdate = _WithUpdate;
    }

    public void Tick(float _DeltaTime, float _UnscaledDeltaTime)
    {
        m_Remaining -= m_WithUpdate ? _DeltaTime : _UnscaledDeltaTime;
        if (m_Remaining <= 0f)
        {
            SkipDelayer();
        }
    }

    /// <summary>
    /// Runs the action now, once; the delay is then over.
    /// </summary>
    public void SkipDelayer()
    {
        if (IsDone)
        {
            return;
        }
        // Marked done before the call, so a skip made from inside the action itself cannot run it
        // a second time.
        IsDone = true;
        m_OnAction();
    }
}

public class ActionDelayManager : SingletonMB<ActionDelayManager>
{
    private readonly List<ActionDelay> m_Delays = new List<ActionDelay>();

    public ActionDelay DelayAction(float _FixedLenthSeconds, System.Action _OnAction, bool _WithUpdate = true)
    {
        ActionDelay l_Delay = new ActionDelay(_FixedLenthSeconds, _OnAction, _WithUpdate);
        m_Delays.Add(l_Delay);
        return l_Delay;
    }

    private void Update()
    {
        // Iterates a copy so an action may queue new delays while the loop runs; those are first
        // ticked next frame.
        foreach (ActionDelay l_Delay in m_Delays.ToArray())
        {
            l_Delay.Tick(Time.deltaTime, Time.unscaledDeltaTime);
        }
        m_Delays.RemoveAll(_Delay => _Delay.IsDone);
    }
}
