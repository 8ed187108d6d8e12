/*
 * Runs a best-of-N series, where N is GameModeManager.ModeValue and a side needs N/2+1 match wins.
 * OnGameInit sizes m_SeriesWon to N empty slots. OnGameOver compares the two match scores and
 * records each Team A win from the front of the array and each Team B win from the back, so the
 * array reads as a left-to-right picture of the series for the dot display. Draws change neither
 * counter, and GetCurrentStep counts only decided matches.
 */
using UnityEngine;

public class BestOfSeriesMode : GameMode
{
    public int      m_PlayerSeries;
    public int      m_EnemySeries;
    public Team[]   m_SeriesWon;
    public MatchResult m_LastResult;

    /// <summary>
    /// Integer halving: ModeValue 5 gives 5/2+1 = 3 wins needed, and ModeValue 3 gives 2.
    /// </summary>
    int m_GamesToWin;

    public override bool IsOver()
    {
        return m_PlayerSeries >= m_GamesToWin || m_EnemySeries >= m_GamesToWin;
    }

    public override bool IsWinner( Team _Team )
    {
        if( _Team == Team.A )
            return m_PlayerSeries >= m_GamesToWin;
        
        return _Team == Team.B && m_EnemySeries >= m_GamesToWin;
    }

    public override string GetCurrentStateText()
    {
        // Per-match labels appear only when the series has more than one match; steps above 4 fall
        // back to the base text.
        if( m_GameModeManager.ModeValue > 1 )
        {
            switch( GetCurrentStep() )
            {
                case 0: return "1ST MATCH";
                case 1: return "2ND MATCH";
                case 2: return "3RD MATCH";
                case 3: return "4TH MATCH";
                case 4: return "5TH MATCH";
            }
        }

        return base.GetCurrentStateText();
    }

    public override void OnGameOver()
    {
        base.OnGameOver();

        var scoreDif = m_GameManager.ScoreTeamA - m_GameManager.ScoreTeamB;

        if( scoreDif > 0 ) // Equipe A remporte la manche
        {
            // Team A wins fill indices 0, 1, 2 in order.
            m_SeriesWon[ m_PlayerSeries ] = Team.A;
            m_PlayerSeries++;
            m_LastResult = MatchResult.Success;
        }
        else if( scoreDif < 0 ) // Equipe B remporte la manche
        {
            // Team B wins fill from the end: with 5 slots, the first B win lands at index 4 and
            // the second at index 3.
            m_SeriesWon[ m_SeriesWon.Length - ( m_EnemySeries + 1 ) ] = Team.B;
            m_EnemySeries++;
            m_LastResult = MatchResult.Defeat;
        }
        else
            m_LastResult = MatchResult.Draw;
    }

    /// <summary>
    /// Takes back one Team B win and clears slot m_GamesToWin-1, which is index 2 (the middle slot)
    /// in a best of five, before the base extra-time handling runs.
    /// </summary>
    public override void OnLoadExtraTime()
    {
        m_EnemySeries--;
        m_GamesToWin = (int)m_GameModeManager.ModeValue / 2 + 1;

        m_SeriesWon[ m_GamesToWin - 1 ] = Team.None;

        base.OnLoadExtraTime();
    }

    public override void OnGameInit()
    {
        base.OnGameInit();

        m_GamesToWin = (int)m_GameModeManager.ModeValue / 2 + 1;

        m_SeriesWon = new Team[ m_GameModeManager.ModeValue ];
        for( int i = 0; i < m_SeriesWon.Length; ++i )
            m_SeriesWon[ i ] = Team.None;
    }

    public override void OnGameBreak() {}

    public override void OnGameStopBreak()
    {
        // Between matches the score and clock are reset so the next match starts fresh, while the
        // series counters are kept.
        m_GameManager.ResetScore();
        m_GameManager.ReloadTime();
    }

    public override int GetCurrentStep()
    {
        return m_PlayerSeries + m_EnemySeries;
    }

    public override int GetPlayerProgression()
    {
        return m_PlayerSeries;
    }

    public override int GetEnemyProgression()
    {
        return m_EnemySeries;
    }

    public MatchResult GetLastResult()
    {
        return m_LastResult;
    }

    public override void GetGameProgress( out int _ScoreA, out int _ScoreB )
    {
        base.GetGameProgress( out _ScoreA, out _ScoreB );
        // Series wins are added on top of whatever the base progress reports.
        _ScoreA += m_PlayerSeries;
        _ScoreB += m_EnemySeries;
    }
}
