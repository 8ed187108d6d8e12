/// <summary>
/// Shows the subview of the current game mode when the mode has more than one step.
/// </summary>
public class GameResultSubView : SubView
{
    /// <summary>
    /// All three must be assigned, because HideModes calls Hide on each of them on every Show and
    /// Hide.
    /// </summary>
    public TimeBreakSubView m_TimeBreakSubView;
    public BestOfSeriesSubView m_BestOfSeriesSubView;
    public WinStreakSubView m_WinStreakSubView;

    public override void Show()
    {
        base.Show();
        // All mode subviews are hidden first, so a single-step mode (ModeValue 1 or less) leaves
        // every one of them hidden.
        HideModes();

        GameModeManager l_GameModeManager = SingletonMB<GameModeManager>.Instance;
        if (l_GameModeManager.ModeValue <= 1)
        {
            return;
        }

        // TOUCHDOWN_STREAK maps to the win-streak subview, and a type with no case leaves all
        // three hidden.
        switch (l_GameModeManager.CurrentModeType)
        {
            case EGameMode.TIME_BREAK:
                m_TimeBreakSubView.Show();
                break;
            case EGameMode.BEST_OF_SERIES:
                m_BestOfSeriesSubView.Show();
                break;
            case EGameMode.TOUCHDOWN_STREAK:
                m_WinStreakSubView.Show();
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
        HideModes();
    }

    private void HideModes()
    {
        m_TimeBreakSubView.Hide();
        m_BestOfSeriesSubView.Hide();
        m_WinStreakSubView.Hide();
    }
}
