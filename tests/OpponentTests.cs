/*
 * Checks how the computer team is chosen and how its level changes. It covers the first opponent,
 * the level that follows the score, the rule inside DefineIAProgress, and the cohorts that bring
 * random teams, keep opponents easy, lengthen the clock or hide the shop. The current opponent is
 * read from TeamGenerator's private m_CurrentOpponent field.
 */
using System.Linq;
using Dradeno.LevelViews;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> Computer opponents: which team, how hard, and the cohorts that change them. </summary>
    public class OpponentTests : GameTest
    {
        /// <summary>
        /// Read through reflection on every access, so it gives the opponent at the moment of the
        /// call.
        /// </summary>
        static string Opponent => ((TeamData)Field(Find<TeamGenerator>(), "m_CurrentOpponent")).m_TeamName;

        [Fact]
        public void TheFirstOpponentIsEasyThenTheLevelFollowsTheScore()
        {
            StartMatch();
            PlayerManager l_Manager = Find<PlayerManager>();
            Assert.Equal("EASY 1", Opponent);
            Assert.Equal("Carter", Players(Team.B)[0].m_Label.m_Name.text);
            Assert.Contains("NameTeamB: " + l_Manager.m_TeamBName + "  RankTeamB=Ranks/ROOKIE", Screen());
            // Team B must not share team A's colour family, must wear the team B material, and
            // must show the skin at m_TeamBSkinIndex.
            Assert.NotEqual(l_Manager.m_TeamAMaterial.m_ColorFamily, l_Manager.m_TeamBMaterial.m_ColorFamily);
            Assert.Equal(l_Manager.m_TeamBMaterial.m_TeamMat, Players(Team.B)[0].SkinController.PlayerSkin.Material);
            Assert.True(Players(Team.B)[0].SkinController.GetComponentsInChildren<PlayerSkin>(true)[l_Manager.m_TeamBSkinIndex].gameObject.activeSelf);

            // With four more matches played, the next touchdown brings a HARD opponent. Each
            // further touchdown moves it up one level, from HARD 1 to HARD 2.
            Find<UserInfo>().NbMatchPlayed = Find<UserInfo>().NbMatchPlayed + 4;
            Touchdown(Human);
            WaitFor(GamePhase.KICKOFF, 4);
            Assert.Equal("HARD 1", Opponent);
            Touchdown(Human);
            WaitFor(GamePhase.KICKOFF, 4);
            Assert.Equal("HARD 2", Opponent);
            Assert.Equal("Nash", Players(Team.B)[0].m_Label.m_Name.text);
        }

        [Theory]
        [InlineData(3, 1, Team.A, IAProgress.Harder)]
        [InlineData(3, 1, Team.B, IAProgress.Same)]
        [InlineData(0, 0, Team.A, IAProgress.Same)]
        [InlineData(0, 0, Team.B, IAProgress.Easier)]
        [InlineData(1, 0, Team.A, IAProgress.Same)]
        [InlineData(1, 0, Team.B, IAProgress.Easier)]
        public void TheLevelMovesWithTheScoreAndTheLastScorer(int _ScoreA, int _ScoreB, Team _LastScorer, IAProgress _Expected)
        {
            Load();
            TeamGenerator l_Generator = Find<TeamGenerator>();
            // Sets the scores and the last scorer straight on the generator, then asks for the
            // change. At 3 to 1, the result is Harder if A scored last and Same if B did. At 0 to
            // 0 and 1 to 0, it is Same if A scored last and Easier if B did.
            l_Generator.Set("ScoreA", _ScoreA).Set("ScoreB", _ScoreB).Set("m_LastTouchdownScorer", _LastScorer);
            Assert.Equal(_Expected, l_Generator.DefineIAProgress(1));
        }

        [Fact]
        public void CohortsGiveRandomTeamsAlwaysEasyOpponentsOrLongerMatches()
        {
            LoadCohort("With_AB16_ControlV4");
            Assert.Equal(120, Game.GameDuration);
            Assert.Contains(Players(Team.B)[0].m_Label.m_Name.text, Resources.Load<RandomizeSuite.StringPool>("Data/Names")._Strings);
            Assert.Contains((BehaviourData)Field(Players(Team.B)[0].GetComponent<IAController>(), "m_BehaviourData"), Resources.Load<RandomTeam>("Data/Teams/RandomB").m_TeamBehaviours);

            // Engine.Reset clears the scene, so each cohort starts from a fresh load.
            Engine.Reset();
            LoadCohort("With_AB4_AdaptedDifficulty_Easy");
            // Four more matches played would otherwise lead to a HARD opponent, but this cohort
            // keeps it EASY.
            Find<UserInfo>().NbMatchPlayed = Find<UserInfo>().NbMatchPlayed + 4;
            Press("Play");
            Engine.RunFrames(2);
            Assert.StartsWith("EASY", Opponent);

            Engine.Reset();
            LoadCohort("With_AB7_GameSession90s");
            Press("Play");
            Engine.RunFrames(2);
            // This cohort keeps a 120 second duration, sets FakeSecondMultiplier to 0.75, and
            // shows 1:59 shortly after kickoff.
            Assert.Equal(120, Game.GameDuration);
            Assert.Equal(0.75f, Game.FakeSecondMultiplier);
            Assert.Contains("Time: 1:59", Screen());

            Engine.Reset();
            LoadCohort("With_AB15_NoIAP");
            // Without in-app purchases the currency view is absent, both in the menu and in a
            // match.
            Assert.DoesNotContain("[CurrencyView]", Screen());
            Press("Play");
            Assert.DoesNotContain("[CurrencyView]", Screen());
        }
    }
}
