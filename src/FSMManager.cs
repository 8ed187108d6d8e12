using UnityEngine;

/// <summary>
/// Holds the game phase and tells every listener when it changes. The scene starts in MAIN_MENU.
/// </summary>
public class FSMManager : SingletonMB<FSMManager>
{
    public delegate void OnGamePhaseChanged(GamePhase _GamePhase);
    public OnGamePhaseChanged onGamePhaseChanged;

    public GamePhase currentPhase { get; private set; }

    private void Start()
    {
        ChangePhase(GamePhase.MAIN_MENU);
    }

    public void ChangePhase(GamePhase _GamePhase)
    {
        currentPhase = _GamePhase;
        if (onGamePhaseChanged != null)
        {
            onGamePhaseChanged(_GamePhase);
        }
    }
}
