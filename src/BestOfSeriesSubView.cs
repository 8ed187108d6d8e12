/*
 * Shows the screen between matches of a best-of series. Show reads the current BestOfSeriesMode,
 * lights the counter for the match just played and the banner for its result, then calls
 * FillSeries to paint one dot per slot of m_SeriesWon. FillSeries is static, so any list of dots
 * can be painted from the same series state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BestOfSeriesSubView : SubView
{
    public List< MatchSerieDot > m_MatchSeries;
    public List< GameObject >    m_MatchCount;

    public GameObject m_DefeatImage;
    public GameObject m_VictoryImage;
    public GameObject m_TieImage;

    GameModeManager m_GameModeManager;

    protected override void Awake()
    {
        base.Awake();
        m_GameModeManager = SingletonMB< GameModeManager >.Instance;
    }

    public override void Show()
    {
        var ctx         = SingletonMB< GameModeManager >.Instance.GameMode as BestOfSeriesMode;
        var nbMatch     = ctx.GetCurrentStep();

        // A draw does not advance the counters, so one is added to point at the match just played:
        // one A win followed by a draw gives step 1 + 1 = 2.
        if( ctx.GetLastResult() == MatchResult.Draw ) nbMatch += 1;

        FillSeries( ref m_MatchSeries );

        for( int i = 0; i < m_MatchCount.Count; ++i )
            m_MatchCount[ i ].SetActive( i == nbMatch - 1 );

        m_DefeatImage.SetActive(    ctx.GetLastResult() == MatchResult.Defeat );
        m_TieImage.SetActive(       ctx.GetLastResult() == MatchResult.Draw );
        m_VictoryImage.SetActive(   ctx.GetLastResult() == MatchResult.Success );

        base.Show();
    }

    public static void FillSeries( ref List< MatchSerieDot > _MatchSeries )
    {
        var ctx         = SingletonMB< GameModeManager >.Instance.GameMode as BestOfSeriesMode;
        var nbMatch     = ctx.GetPlayerProgression() + ctx.GetEnemyProgression();
        var nbSeries    = SingletonMB< GameModeManager >.Instance.ModeValue;
        // This uses the same halving as the mode: for 5 matches, seriesToWin is 3, so dot index 2
        // is the special one and is drawn Big.
        var seriesToWin = nbSeries / 2 + 1;

        bool foundSpecialMatch = false;

        for( int i = 0; i < _MatchSeries.Count; ++i )
        {
            var isSpecial = i == seriesToWin - 1;

            var specialIntro = false;
            // Dots beyond ModeValue, or every dot when the current mode is not a BestOfSeriesMode,
            // are hidden.
            if( ctx != null && nbSeries > i )
            {
                // Unplayed slots still at Team.None are shown as Draw.
                var matchResult = MatchResult.Draw;
                if( ctx.m_SeriesWon[ i ] == Team.A )
                    matchResult = MatchResult.Success;
                else if( ctx.m_SeriesWon[ i ] == Team.B )
                    matchResult = MatchResult.Defeat;

                // Only one dot gets the intro. After a defeat, it is the first Defeat dot in the
                // scan; because B fills from the back, this is the most recent B win. After a
                // success, it is the dot at PlayerProgression-1, the latest A win.
                if( !foundSpecialMatch )
                {
                    if( ctx.GetLastResult() == MatchResult.Defeat && matchResult == MatchResult.Defeat )
                    {
                        specialIntro = true;
                        foundSpecialMatch = true;
                    }
                    else if( ctx.GetLastResult() == MatchResult.Success && i == ctx.GetPlayerProgression() - 1 )
                    {
                        specialIntro = true;
                        foundSpecialMatch = true;
                    }
                }

                _MatchSeries[ i ].Show( 0, matchResult , isSpecial, specialIntro );
                _MatchSeries[ i ].SetSize( isSpecial ? MatchSerieDot.ESize.Big : MatchSerieDot.ESize.Small );
            }
            else
                _MatchSeries[ i ].Hide();
        }
    }
}
