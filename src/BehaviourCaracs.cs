/// <summary>
/// Tuning of each computer behaviour; the reaction time paces how often it changes its mind.
/// </summary>
[System.Serializable]
public class DefendTouchDownCarac
{
    public float m_ReactionTime = 0.3f;
    public float m_BallOffSetMin = 10f;
    public float m_BallOffSetMax = 50f;
    public float m_TouchDownOffsetMin = 100f;
    public float m_TouchDownOffsetMax = 250f;
}

[System.Serializable]
public class StraightToBallCarac
{
    public float m_ReactionTime = 0.2f;
}

[System.Serializable]
public class BumpNearestToBallCaracs
{
    public float m_ReactionTime = 0.3f;
}

[System.Serializable]
public class PredictRushBallHolderCaracs
{
    public float m_ReactionTime = 0.3f;
}

[System.Serializable]
public class DodgeNearestToSelfCaracs
{
    public float m_ReactionTime = 0.3f;
    /// <summary> Squared distance under which an opponent is dodged. </summary>
    public float m_SqrDetectionDistance = 2500f;
}
