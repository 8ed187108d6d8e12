/*
 * A game mode in which team A must win ModeValue consecutive golden-goal matches. Each touchdown
 * moves a streak counter up one for team A or down one for team B, clamped to 0..ModeValue. The
 * mode is over once the streak reaches ModeValue. Besides the current streak it keeps the previous
 * value and the highest value reached, which the win-streak view reads to draw its dots. Each new
 * game and each resume after a break resets score and time and forces golden goal.
 */
using UnityEngine;

public class TouchdownStreakMode : GameMode
{
    public int m_LastStreak;
    public int m_MostAdvancedStep;
    public int m_CurrentStreak;

    public MatchResult m_LastResult;

    public bool LastGameWasLost { get; private set; }

    public override bool IsOver()
    {
        return m_CurrentStreak >= m_GameModeManager.ModeValue;
    }

    public override bool IsWinner(Team _Team)
    {
        return _Team == Team.A && IsOver();
    }

    public override void OnGameInit()
    {
        base.OnGameInit();

        m_CurrentStreak = 0;
        m_LastStreak = 0;
        m_MostAdvancedStep = 0;

        m_GameManager.ResetScore();
        m_GameManager.SetTime(0);
        m_GameManager.ForceGoldenGoal();
    }

    public override void OnTouchDown(Team _Team)
    {
        LastGameWasLost = _Team == Team.B;

        m_LastResult = _Team == Team.A ? MatchResult.Success : MatchResult.Defeat;

        m_LastStreak = m_CurrentStreak;
        // Example with ModeValue 3: a streak of 2 becomes 3 on a team A touchdown and IsOver turns
        // true, while a streak of 0 stays 0 on a team B touchdown.
        m_CurrentStreak = Mathf.Clamp(m_CurrentStreak + (_Team == Team.A ? 1 : -1), 0, m_GameModeManager.ModeValue);

        if(m_MostAdvancedStep < m_CurrentStreak)
        {
            m_MostAdvancedStep = m_CurrentStreak;
        }

        base.OnTouchDown(_Team);
    }

    public int GetLastStep()
    {
        return m_LastStreak;
    }

    public int GetMostAdvancedStep()
    {
        return m_MostAdvancedStep;
    }

    public override void OnGameBreak()
    {

    }

    public override string GetCurrentStateText()
    {
        // Labels exist only for streaks 0 to 4; other streaks, and single-match modes, fall back
        // to the base text.
        if(m_GameModeManager.ModeValue > 1)
        {
            switch (m_CurrentStreak)
            {
                case 0:
                    return "1ST MATCH";

                case 1:
                    return "2ND MATCH";

                case 2:
                    return "3RD MATCH";

                case 3:
                    return "4TH MATCH";

                case 4:
                    return "5TH MATCH";
            }
        }

        return base.GetCurrentStateText();
    }

    public override void OnGameStopBreak()
    {
        m_GameManager.ResetScore();
        m_GameManager.SetTime(0);
        m_GameManager.ForceGoldenGoal();
    }

    public override int GetCurrentStep()
    {
        return m_CurrentStreak;
    }

    public override int GetPlayerProgression()
    {
        return m_GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return m_GameManager.ScoreTeamB;
    }

    public MatchResult GetLastResult()
    {
        return m_LastResult;
    }

    public override void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        // Adds one after a win and subtracts one after a loss, e.g. a current streak of 2 gives 3
        // after a win and 1 after a loss.
        _ScoreA = GetCurrentStep() + (LastGameWasLost == false ? 1 : -1);
        _ScoreB = 0;
    }
}
