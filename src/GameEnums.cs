public enum GamePhase
{
    MAIN_MENU,
    MENU = MAIN_MENU,
    SHOP,
    GAME,
    KICKOFF,
    TOUCHDOWN,
    ENDTIME,
    OVERTIME,
    EXTRATIME,
    GAME_MODE_BREAK,
    SUCCESS,
    FAILURE
}

/// <summary>
/// Neutral: the ball has no holder. None: a series slot not yet played.
/// </summary>
public enum Team
{
    A,
    B,
    Neutral,
    None
}

/// <summary>
/// The local human goes under five names, all one value.
/// </summary>
public enum PlayerType
{
    Human,
    HUMAN = Human,
    Player = Human,
    PLAYER = Human,
    User = Human,
    IA,
    StrongIA,
    Boss,
    FakeHuman
}

/// <summary>
/// Declared from the weakest to the strongest, as PhysicBody compares them.
/// </summary>
public enum MoveState
{
    Ragdoll,
    Bumped,
    Idle,
    BallHolder,
    Run,
    Sprint
}

public enum MatchResult
{
    Success,
    Defeat,
    Draw
}

public enum TackleResult
{
    Success,
    SuccessInterception,
    Failure,
    Draw
}

public enum IAProgress
{
    Harder,
    Easier,
    Same
}

public enum EGameMode
{
    TIME_BREAK,
    BEST_OF_SERIES,
    TOUCHDOWN_STREAK
}

public enum BState
{
    StandBy,
    BumpNearestToBall,
    PredictRushBallHolder,
    DodgeNearestToSelf,
    StraightToTouchdown,
    StraightToBall,
    DefendTouchDown,
    DefendBallHolder,
    OrbitingBallHolder
}

public enum PlayerRole
{
    Attacker,
    Defender
}
