using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void TheMenuShowsRankXpCurrencyAndFoldedSettings()
        {
            Load();

            string l_Screen = Screen();
            Assert.Contains("RankName: ROOKIE", l_Screen);
            Assert.Contains("Rank=Ranks/ROOKIE", l_Screen);
            Assert.Contains("Xp: 0/20", l_Screen);
            Assert.Contains("[CurrencyView] Currency: 0", l_Screen);
            Assert.Contains("[SettingsView] <Settings>", l_Screen);
            Assert.DoesNotContain("<Vibration>", l_Screen);
        }
    }
}
