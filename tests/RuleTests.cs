/*
 * Calls the rule classes directly, with no match played: game modes, time running out, rank
 * thresholds, equipping items and unlock progress. LoadMode sets the static mode on GameScene,
 * loads, and calls OnGameInit; Score writes the two private score fields. Each OnGameOver then
 * stands for one period or match ending with the score just written, and the queries read the
 * mode's state after it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> The rules the jobs rest on: modes, game over, ranking, inventory, unlocks, saves. </summary>
    public class RuleTests : GameTest
    {
        GameMode LoadMode(EGameMode _Mode, int _Value)
        {
            GameScene.Mode = _Mode;
            GameScene.ModeValue = _Value;
            Load();
            GameMode l_Mode = Find<GameModeManager>().GameMode;
            // No match is started, so the mode's OnGameInit is called here directly.
            l_Mode.OnGameInit();
            return l_Mode;
        }

        void Score(int _A, int _B) => Game.Set("m_ScoreTeamA", _A).Set("m_ScoreTeamB", _B);

        [Fact]
        public void HalvesEndAfterTheSecondPeriodAndTheHigherScoreWins()
        {
            GameMode l_Mode = LoadMode(EGameMode.TIME_BREAK, 2);
            Game.SetTime(0);
            Score(2, 1);
            Assert.Equal("1ST HALF", l_Mode.GetCurrentStateText());
            // After the first half the mode is not over, and no winner is named even though team A
            // leads 2 to 1.
            l_Mode.OnGameOver();
            Assert.False(l_Mode.IsOver());
            Assert.False(l_Mode.IsWinner(Team.A));
            Assert.Equal("2ND HALF", l_Mode.GetCurrentStateText());
            l_Mode.OnGameOver();
            Assert.True(l_Mode.IsOver());
            Assert.True(l_Mode.IsWinner(Team.A));
            Assert.False(l_Mode.IsWinner(Team.B));
            Score(1, 1);
            // With the score changed to 1 to 1 the result reads Draw, so MatchResult follows the
            // current score.
            Assert.Equal(MatchResult.Draw, l_Mode.MatchResult);
            Assert.Equal(2, l_Mode.GetCurrentStep());
        }

        [Fact]
        public void ASeriesIsWonByTheMajorityAndDrawsDoNotCount()
        {
            // In a series of five, team A's wins fill m_SeriesWon from the front, team B's from
            // the back, and a draw fills nothing.
            BestOfSeriesMode l_Mode = (BestOfSeriesMode)LoadMode(EGameMode.BEST_OF_SERIES, 5);
            Score(1, 0);
            l_Mode.OnGameOver();
            Score(0, 1);
            l_Mode.OnGameOver();
            Score(2, 2);
            l_Mode.OnGameOver();
            Assert.Equal(new[] { Team.A, Team.None, Team.None, Team.None, Team.B }, l_Mode.m_SeriesWon);
            Assert.Equal(MatchResult.Draw, l_Mode.GetLastResult());
            // After one win each and a draw, the text reads "3RD MATCH", so the drawn match is
            // played again under the same number.
            Assert.Equal("3RD MATCH", l_Mode.GetCurrentStateText());

            Score(0, 1);
            l_Mode.OnGameOver();
            // Team B's second win would bring it to 2, but after OnLoadExtraTime its progression
            // reads 1.
            l_Mode.OnLoadExtraTime();
            Assert.Equal(1, l_Mode.GetEnemyProgression());
            Score(3, 0);
            l_Mode.OnGameOver();
            // Two wins bring team A to three of five, a majority, so the series ends with team A
            // as winner; GetGameProgress then reports 6 and 1.
            l_Mode.OnGameOver();
            Assert.True(l_Mode.IsOver());
            Assert.True(l_Mode.IsWinner(Team.A));
            l_Mode.GetGameProgress(out int l_A, out int l_B);
            Assert.Equal((6, 1), (l_A, l_B));
        }

        [Fact]
        public void AStreakClimbsWithWinsFallsWithLossesAndEndsAtItsLength()
        {
            TouchdownStreakMode l_Mode = (TouchdownStreakMode)LoadMode(EGameMode.TOUCHDOWN_STREAK, 3);
            // A streak plays with golden goal on from the start.
            Assert.True(Game.IsGoldenGoal());
            // A loss at step 0 leaves the step at 0. Two wins lift it to 2 and a loss brings it
            // back to 1, while the most advanced step stays at 2.
            l_Mode.OnTouchDown(Team.B);
            Assert.Equal(0, l_Mode.GetCurrentStep());
            l_Mode.OnTouchDown(Team.A);
            l_Mode.OnTouchDown(Team.A);
            l_Mode.OnTouchDown(Team.B);
            Assert.Equal(1, l_Mode.GetCurrentStep());
            Assert.Equal(2, l_Mode.GetMostAdvancedStep());
            Assert.Equal("2ND MATCH", l_Mode.GetCurrentStateText());
            l_Mode.GetGameProgress(out int l_A, out int _);
            Assert.Equal(0, l_A);
            l_Mode.OnTouchDown(Team.A);
            l_Mode.OnTouchDown(Team.A);
            // Two more wins from step 1 reach 3, the streak length, and end the mode with team A
            // as winner.
            Assert.True(l_Mode.IsOver());
            Assert.True(l_Mode.IsWinner(Team.A));
            Assert.False(l_Mode.IsWinner(Team.B));
        }

        [Fact]
        public void TimeUpEndsTheMatchWhenExtraTimeOrOvertimeIsOff()
        {
            // Both a loss (0 to 1) and a draw (1 to 1) are checked; with extra time and overtime
            // both off, each goes from ENDTIME to FAILURE.
            foreach ((int A, int B) l_Score in new[] { (0, 1), (1, 1) })
            {
                StartMatch();
                Game.ExtraTimeActive = false;
                Game.OverTimeActive = false;
                Game.SetTime(1);
                Score(l_Score.A, l_Score.B);
                WaitFor(GamePhase.ENDTIME, 2);
                WaitFor(GamePhase.FAILURE, 3);
            }
        }

        [Fact]
        public void RanksFollowXpThresholdsAndRankUpsAreAnnounced()
        {
            Load();
            RankingManager l_Ranking = Find<RankingManager>();
            List<int> l_RankUps = new List<int>();
            l_Ranking.OnRankUp += _Rank => l_RankUps.Add(_Rank);

            // Rank 0 holds 19 XP and needs 20; at 20 XP the rank is AMATEUR with 0 XP carried
            // over.
            Assert.Equal((0, 19, 20), (l_Ranking.Rank(19).Rank, l_Ranking.Rank(19).Xp, l_Ranking.Rank(19).XpToReach));
            Assert.Equal(("AMATEUR", 0), (l_Ranking.Rank(20).RankName, l_Ranking.Rank(20).Xp));
            // The sum, 430, gives CHAMPION level 2 with 30 XP left over.
            RankingInfo l_Champion = l_Ranking.Rank(20 + 40 + 60 + 80 + 100 + 100 + 30);
            Assert.Equal(("CHAMPION", 2, 30), (l_Champion.RankName, l_Champion.ChampionLevel, l_Champion.Xp));

            l_Ranking.XP = 10;
            // A jump from 10 to 65 XP raises OnRankUp once, with the value 3.
            l_Ranking.XP = 65;
            Assert.Equal(new[] { 3 }, l_RankUps);
            // DefineRankTeamB(2) varies between 1 and 2, so it is sampled 20 times; for rank 0 it
            // gives 0.
            for (int i = 0; i < 20; i++)
                Assert.InRange(l_Ranking.DefineRankTeamB(2), 1, 2);
            Assert.Equal(0, l_Ranking.DefineRankTeamB(0));
        }

        [Fact]
        public void TheOpponentNeverSharesTheColourFamilyAndEquippingTracksTheCategorysItem()
        {
            Load();
            InventoryManager l_Inventory = Find<InventoryManager>();
            // Thirty draws check that the opponent's colour family is never "blue".
            for (int i = 0; i < 30; i++)
                Assert.NotEqual("blue", l_Inventory.GetOpponentTeamColor().m_ColorFamily);

            l_Inventory.Equip(ShopView.EShopCategory.COLOR, 0);
            // Equipping colour 0 logs no EquipItem. Equipping celebration 1 logs it with its key
            // and sets the chicken animation.
            Assert.DoesNotContain("EquipItem", m_Log.ToString());
            l_Inventory.Equip(ShopView.EShopCategory.CELEBRATION, 1);
            Assert.Contains("[tracking] EquipItem Key=dance_chicken", m_Log.ToString());
            Assert.Equal(CelebrationAnim.Chicken, l_Inventory.GetCelebration().m_CelebrationAnim);
        }

        [Fact]
        public void TrackedProgressCountsPerMethodAndResetsWithItsTimeframe()
        {
            StartMatch();
            InventoryManager l_Inventory = Find<InventoryManager>();
            // Team colours 2, 3 and 4 serve as a tackle item, a green item and an orange item; the
            // first two are set to last for one game.
            UnlockableData l_Tackles = l_Inventory.GetTeamColor(2), l_Green = l_Inventory.GetTeamColor(3), l_Orange = l_Inventory.GetTeamColor(4);
            l_Tackles.m_UnlockingTimeframe = l_Green.m_UnlockingTimeframe = UnlockableData.EUnlockingTimeframe.ONE_GAME;
            l_Green.Progress = 2;
            Find<UserInfo>().Currency = 170;
            // The orange item's progress reads the currency, 170, yet it stays locked.
            Assert.Equal(170f, l_Orange.Progress);
            Assert.False(l_Orange.Unlocked);

            // A bump on oneself is not counted; a bump on an opponent adds 1.
            Human.m_MoveSystem.OnBumpEnemy(Human);
            Human.m_MoveSystem.OnBumpEnemy(Players(Team.B)[0]);
            Assert.Equal(1f, l_Tackles.Progress);
            Game.LoadGameOver();
            // Game over clears ONE_GAME progress back to 0, and by then the green item, set to 2,
            // is unlocked.
            Assert.Equal(0f, l_Tackles.Progress);
            Assert.True(l_Green.Unlocked);

            l_Tackles.m_UnlockingTimeframe = UnlockableData.EUnlockingTimeframe.ONE_DAY;
            l_Tackles.Progress = 1;
            // Sets the tracker's private last login a month back, so the next game over sees a new
            // day and clears ONE_DAY progress. A second game over on the same day keeps it.
            typeof(InventoryTracker).GetField("m_LastLogin", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Field(l_Inventory, "m_Tracker"), System.DateTime.Now.AddMonths(-1));
            Game.LoadGameOver();
            Assert.Equal(0f, l_Tackles.Progress);
            l_Tackles.Progress = 1;
            Game.LoadGameOver();
            Assert.Equal(1f, l_Tackles.Progress);
            l_Tackles.m_UnlockingTimeframe = UnlockableData.EUnlockingTimeframe.LIFETIME;

            l_Tackles.m_UnlockingMethod = UnlockableData.EUnlockingMethod.PLAY_DAYS;
            l_Tackles.Progress = 0;
            ((InventoryTracker)Field(l_Inventory, "m_Tracker")).CheckDays();
            // For PLAY_DAYS, CheckDays leaves progress at 0 here and stores today's date under
            // LastLogin, in the long date format "D".
            Assert.Equal(0f, l_Tackles.Progress);
            Assert.Equal(System.DateTime.Now.ToString("D"), new PersistentVariable<string>("LastLogin").Value);
        }

        [Fact]
        public void ProgressUnlocksOnceExceptForCurrencyItemsWhichOnlyBuyUnlocks()
        {
            Load();
            InventoryManager l_Inventory = Find<InventoryManager>();
            List<UnlockableData> l_Unlocked = new List<UnlockableData>();
            // The handler is static on UnlockableData and catches every unlock from here on.
            UnlockableData.OnDataUnlocked += _Data => l_Unlocked.Add(_Data);

            UnlockableData l_Green = l_Inventory.GetTeamColor(3);
            l_Green.Progress = 3;
            l_Green.Progress = 4;
            // Going from 3 to 4 unlocks the green item, marks it as new, and raises OnDataUnlocked
            // once.
            Assert.True(l_Green.Unlocked);
            Assert.True(l_Green.Novelty);
            Assert.Equal(new[] { l_Green }, l_Unlocked);

            UnlockableData l_Gold = l_Inventory.GetBallSkin(1);
            // For the gold ball skin, progress of 500 does not unlock it, but Buy with 40 currency
            // does, and the currency stays at 40.
            l_Gold.Progress = 500;
            Assert.False(l_Gold.Unlocked);
            Find<UserInfo>().Currency = 40;
            l_Gold.Buy();
            Assert.True(l_Gold.Unlocked);
            Assert.Equal(40, Find<UserInfo>().Currency);

            UnlockableData l_Chicken = l_Inventory.GetCelebration(1);
            // Buy also unlocks the chicken celebration, and ClearProgress locks it again.
            l_Chicken.Buy();
            Assert.True(l_Chicken.Unlocked);
            l_Chicken.ClearProgress();
            Assert.False(l_Chicken.Unlocked);
        }
    }
}
