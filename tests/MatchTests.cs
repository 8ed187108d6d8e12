/*
 * Plays whole matches in the scene and checks the phases, the clock, the score and the views on
 * screen. It covers touchdown and kickoff, golden goal after a draw, the extra time offer after a
 * defeat, the win screens, and the break in each game mode. Steps go through the shared helpers,
 * which run the engine until a phase is reached or the time has passed, so each assertion reads
 * the state at that moment.
 */
using System.Linq;
using Dradeno.LevelViews;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> Clock, score, end of time, result and game modes. </summary>
    public class MatchTests : GameTest
    {
        [Fact]
        public void TheClockCountsAndATouchdownShowsItsPopupThenKicksOffAgain()
        {
            StartMatch(60);
            Do("wait 2");
            Assert.Equal(GamePhase.KICKOFF, Phase);
            Assert.Contains("Time: " + Find<ProgressionView>().ToMinutes(Game.TimeLeft), Screen());
            // After two seconds of a 60 second match the time left lies between 56 and 58, which
            // leaves some slack on either side.
            Assert.InRange(Game.TimeLeft, 56, 58);

            Touchdown(Human);
            string l_Screen = Screen();
            Assert.Contains("Title=Titles/Touchdown", l_Screen);
            Assert.Contains("ScoreTeamA: 1  ScoreTeamB: 0", l_Screen);
            Assert.Equal(GamePhase.TOUCHDOWN, Phase);
            // The touchdown popup holds the phase for about three seconds; after 3.1 s play kicks
            // off again with no one holding the ball.
            Do("wait 3.1");
            Assert.Equal(GamePhase.KICKOFF, Phase);
            Assert.Contains("ScoreTeamA: 1", Screen());
            Assert.Null(TheBall.Holder);
        }

        [Fact]
        public void ADrawGoesToGoldenGoalAndItsTouchdownWinsTheMatch()
        {
            // A three second match with no score ends as a draw, and the draw leads to OVERTIME
            // with the golden goal title.
            StartMatch(3);
            WaitFor(GamePhase.OVERTIME, 5);
            Assert.Contains("Title=Titles/GoldenGoal", Screen());

            Press("TimeStopView/Continue");
            Assert.Equal(GamePhase.KICKOFF, Phase);
            Assert.True(Game.IsGoldenGoal());
            Do("wait 2");
            Assert.Contains("Time: +0:0", Screen());

            Touchdown(Human);
            WaitFor(GamePhase.SUCCESS, 4);
        }

        [Fact]
        public void ADefeatOffersExtraTimeOnceThenEndsInFailure()
        {
            StartMatch(3);
            // Team B scores, so the match ends as a loss, which opens the extra time offer.
            Touchdown(Players(Team.B)[0]);
            WaitFor(GamePhase.EXTRATIME, 8);
            Assert.Contains("<ExtraTime>", Screen());
            Engine.RunSeconds(1f);
            // One second into the offer, the fill of the button's outline reads 0.9, checked to
            // one decimal.
            Assert.Equal(0.9f, Find<RVButton>().m_Outline.fillAmount, 1);
            // A touchdown while the offer is open does not count: team B's score stays 1.
            Touchdown(Players(Team.B)[0]);
            Assert.Equal(1, Game.ScoreTeamB);

            Press("ExtraTime");
            Assert.Contains("[ads] rewarded video watched", m_Log.ToString());
            Assert.Equal(GamePhase.KICKOFF, Phase);
            // Watching the rewarded video restarts play at kickoff with 21 seconds left.
            Assert.Equal(21, Game.TimeLeft);

            // The second loss reaches EXTRATIME again, but Continue now leads straight to FAILURE,
            // so extra time is given only once.
            WaitFor(GamePhase.EXTRATIME, 30);
            Press("TimeStopView/Continue");
            Assert.Equal(GamePhase.FAILURE, Phase);
            Assert.Contains("[FailureView] <Continue>", Screen());
        }

        [Fact]
        public void AWinShowsStatsXpAndRankUpThenContinueReturnsToTheMenu()
        {
            Load();
            // 19 XP is one short of the 20 needed for AMATEUR, so the XP from this win must raise
            // the rank.
            Find<RankingManager>().XP = 19;
            Game.ChangeGameTime(3);
            Press("Play");
            Touchdown(Human);
            WaitFor(GamePhase.SUCCESS, 10);
            Do("wait 5");

            string l_Screen = Screen();
            Assert.Contains("Touchdowns: 1", l_Screen);
            Assert.Contains("CurrencyEarned: +10", l_Screen);
            Assert.Contains("RankName: AMATEUR", l_Screen);
            Assert.Contains("Rank=Ranks/AMATEUR", l_Screen);
            Assert.Contains("Currency: 10", l_Screen);
            Assert.Equal(1, Find<UserInfo>().NbMatchPlayed);
            Assert.Equal(1, Find<PitchManager>().PitchIndex);
            Assert.False(Players(Team.A)[0].gameObject.activeSelf);

            Press("SuccessView/Continue");
            Assert.Equal(GamePhase.MAIN_MENU, Phase);
            // Going back to the menu after a win logs an interstitial ad.
            Assert.Contains("interstitial", m_Log.ToString());
            Assert.Contains("RankName: AMATEUR", Screen());
        }

        [Theory]
        [InlineData(EGameMode.TIME_BREAK, 2, "HalfTime: HALF TIME", "GameMode: 2ND HALF")]
        [InlineData(EGameMode.TIME_BREAK, 4, "Quarter1: END OF QUARTER 1", "GameMode: 2ND QUARTER")]
        [InlineData(EGameMode.BEST_OF_SERIES, 3, "Victory: VICTORY", "GameMode: 2ND MATCH")]
        [InlineData(EGameMode.TOUCHDOWN_STREAK, 2, "StepCount1: STEP 1", "GameMode: 2ND MATCH")]
        public void EachModeBreaksWithItsSubviewAndPlaysToItsEnd(EGameMode _Mode, int _Value, string _Break, string _Next)
        {
            // The mode and its value are set on GameScene before the match starts, so the match is
            // built with them.
            Play.GameScene.Mode = _Mode;
            Play.GameScene.ModeValue = _Value;
            StartMatch(3);
            Touchdown(Human);
            WaitFor(GamePhase.GAME_MODE_BREAK, 8);
            Assert.Contains(_Break, Screen());
            // During the break, a team B touchdown is not counted.
            Touchdown(Players(Team.B)[0]);
            Assert.Equal(0, Game.ScoreTeamB);

            Press("GameModeBreakView/Continue");
            Assert.Equal(GamePhase.KICKOFF, Phase);
            Assert.Contains(_Next, Screen());
            Touchdown(Human);
            // With four quarters, the second period ends in another break; every other row ends
            // the match in SUCCESS.
            WaitFor(_Value == 4 ? GamePhase.GAME_MODE_BREAK : GamePhase.SUCCESS, 10);
        }
    }
}
