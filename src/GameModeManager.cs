/*
 * Builds the game mode on Awake from the serialized type, initialises it, and listens to the phase
 * machine so that entering GAME is followed by a change to KICKOFF. The serialized value is only
 * exposed here, for readers such as the result subview.
 */
using UnityEngine;

/// <summary>
/// Creates the game mode its type and value name, and leads GAME on to KICKOFF once every GAME
/// listener has run.
/// </summary>
public class GameModeManager : SingletonMB<GameModeManager>
{
    [SerializeField] private EGameMode m_ModeType = EGameMode.TIME_BREAK;
    [SerializeField] private int m_ModeValue = 1;

    public GameMode GameMode { get; private set; }
    public int ModeValue { get { return m_ModeValue; } }
    public EGameMode CurrentModeType { get { return m_ModeType; } }

    private void Awake()
    {
        // Any type other than the two named cases builds a TimeBreakMode, so TIME_BREAK also works
        // as the fallback.
        switch (m_ModeType)
        {
            case EGameMode.BEST_OF_SERIES:
                GameMode = new BestOfSeriesMode();
                break;
            case EGameMode.TOUCHDOWN_STREAK:
                GameMode = new TouchdownStreakMode();
                break;
            default:
                GameMode = new TimeBreakMode();
                break;
        }
        GameMode.Init();

        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.GAME)
        {
            // The phase change goes to ActionDelayManager with a zero delay rather than being made
            // inside this handler.
            SingletonMB<ActionDelayManager>.Instance.DelayAction(0f, () => SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.KICKOFF));
        }
    }
}
