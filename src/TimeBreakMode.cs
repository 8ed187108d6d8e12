/*
 * A game mode that splits a match into a fixed number of timed periods, such as halves or
 * quarters. The number of periods comes from the ModeValue setting. OnGameOver counts each
 * finished period, and OnGameStopBreak refills the clock for the next one. The match is over only
 * when enough periods have been counted and time has run out, or when golden goal is active.
 * Scores and results are always seen from team A's side.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBreakMode : GameMode
{
    /// <summary>
    /// This counts the periods played so far. It is reset in OnGameInit and goes up by one in
    /// OnGameOver.
    /// </summary>
    public int m_CurrentTime;

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentTime = 0;
    }

    public override bool IsOver()
    {
      // This reduces to "time left is zero or less, or golden goal is active". With ModeValue 2,
      // the match can end only after the second OnGameOver has raised m_CurrentTime to 2.
      bool IsTimeOver = (m_GameManager.TimeLeft <= 0 && !m_GameManager.IsGoldenGoal()) || m_GameManager.IsGoldenGoal();     
      return m_CurrentTime >= m_GameModeManager.ModeValue && IsTimeOver;
    }

    public override bool IsWinner(Team _Team)
    {
        bool IsScoreHigher = false;
        // A team wins only once the match is over and it has strictly more points. A draw makes
        // this false for both teams.
        if (IsOver())
        {
            if (_Team == Team.A)
            {
                IsScoreHigher = m_GameManager.ScoreTeamA > m_GameManager.ScoreTeamB;
            }
            else if (_Team == Team.B)
            {
                IsScoreHigher = m_GameManager.ScoreTeamB > m_GameManager.ScoreTeamA;
            }
        }
        return IsScoreHigher;
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        m_CurrentTime++;
    }

    public override void OnGameStopBreak()
    {
        m_GameManager.ReloadTime();
    }

    public override MatchResult MatchResult
    {
        get
        {
            if (m_GameManager.ScoreTeamA > m_GameManager.ScoreTeamB)
            {
                return MatchResult.Success;
            }
            else if (m_GameManager.ScoreTeamB > m_GameManager.ScoreTeamA)
            {
                return MatchResult.Defeat;
            }
            else
            {
                return MatchResult.Draw;
            }
        }
    }

    public override void OnGameBreak()
    {
    }

    public override int GetCurrentStep()
    {
        return m_CurrentTime;
    }

    public override int GetPlayerProgression()
    {
        return m_GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return m_GameManager.ScoreTeamB;
    }

    public override string GetCurrentStateText()
    {
        // A ModeValue of 2 gives half labels and 4 gives quarter labels. Any other value, or a
        // quarter index of 4 or more, falls through to the base text.
        if (m_GameModeManager.ModeValue > 1)
        {
            if (m_GameModeManager.ModeValue == 2)
            {
                return m_CurrentTime >= 1 ? "2ND HALF" : "1ST HALF";
            }
            else if (m_GameModeManager.ModeValue == 4)
            {
                switch (m_CurrentTime)
                {
                    case 0:
                        return "1ST QUARTER";
                    case 1:
                        return "2ND QUARTER";
                    case 2:
                        return "3RD QUARTER";
                    case 3:
                        return "4TH QUARTER";
                    default:
                        break;
                }
            }
        }
        return base.GetCurrentStateText();
    }
}
