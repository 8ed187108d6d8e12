/*
 * A behaviour state that requests no movement by returning a zero direction.
 */
using UnityEngine;

public class StandBy : BehaviourState
{
    public override Vector2 DefineDirection()
    {
        return Vector2.zero;
    }
}
