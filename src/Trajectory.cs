using UnityEngine;

public class Trajectory
{

    /// <summary>
    /// First order solution to where we should shoot
    /// </summary>
    /// <param name="shooterPosition">Shooter position</param>
    /// <param name="shooterVelocity"> Shooter velocity</param>
    /// <param name="shotSpeed"> Shooter's shot speed</param>
    /// <param name="targetPosition">Target's position</param>
    /// <param name="targetVelocity">Target's velocity</param>
    public static Vector3 FirstOrderIntercept(
        Vector3 shooterPosition,
        Vector3 shooterVelocity,
        float shotSpeed,
        Vector3 targetPosition,
        Vector3 targetVelocity)
    {
        // Working in the shooter's frame makes the shot a fixed-speed ray from the origin.
        Vector3 targetRelativePosition = targetPosition - shooterPosition;
        Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity;
        float t = FirstOrderInterceptTime(
            shotSpeed,
            targetRelativePosition,
            targetRelativeVelocity);
        // Aim point is where the target will be after t, e.g. target at (10,0,0) moving (0,0,2)
        // with t=5 gives (10,0,10).
        return targetPosition + t * targetRelativeVelocity;
    }

    /// <summary>
    /// First order solution to how long we have to shoot
    /// </summary>
    /// <param name="shotSpeed"> Shooter's shot speed</param>
    /// <param name="targetRelativePosition"> Target's position - Shooter's position</param>
    /// <param name="targetRelativeVelocity"> Target's velocity - Shooter's velocity</param>
    public static float FirstOrderInterceptTime(
        float shotSpeed,
        Vector3 targetRelativePosition,
        Vector3 targetRelativeVelocity)
    {
        // Solves |P + V t| = shotSpeed * t, a quadratic in t with a = V·V - s², b = 2 V·P, c =
        // P·P.
        float velocitySquared = targetRelativeVelocity.sqrMagnitude;

        // A near-still target is aimed at where it stands.
        if (velocitySquared < 0.001f)
        {
            return 0f;
        }

        float a = velocitySquared - shotSpeed * shotSpeed;



        // Equal speeds make the quadratic linear, so t = -c / b; a target moving away gives a
        // negative t, clamped to zero.
        if (Mathf.Abs(a) < 0.001f)
        {
            float t = -targetRelativePosition.sqrMagnitude
               / (
                   2f * Vector3.Dot(
                       targetRelativeVelocity,
                       targetRelativePosition
                   )
               );

            return Mathf.Max(t, 0f); //don't shoot back in time
        }

        float b = 2f * Vector3.Dot(
                targetRelativeVelocity,
                targetRelativePosition);
        float c = targetRelativePosition.sqrMagnitude;
        float d = b * b - 4f * a * c;

        // With two roots the smallest positive one is taken, the earliest hit.
        if (d > 0f)
        {
            float t1 = (-b + Mathf.Sqrt(d)) / (2f * a);
            float t2 = (-b - Mathf.Sqrt(d)) / (2f * a);
            if (t1 <= 0f)
            {
                return Mathf.Max(t2, 0f);
            }
            else if (t2 > 0f)
            {
                return Mathf.Min(t1, t2);
            }
            else
            {
                return t1;
            }
        }
        else if (d < 0f)
        {
            // No real root means the shot can never catch the target, so it aims at the current
            // position.
            return 0f;
        }

        // A single touching root, clamped so the time is never negative.
        return Mathf.Max(
            -b / (2f * a),
            0f);
    }
}
