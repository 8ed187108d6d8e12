/*
 * Loads the menu and checks what it shows, what the settings and shop buttons do, how store
 * answers change the currency and the ads, and what a restart keeps. Screen() gives the visible
 * views as text and Press clicks a button by its name. m_Log collects the tagged lines from ads,
 * store, sdk, haptic and tracking, and the tests look for them there.
 */
using System.Linq;
using Dradeno.LevelViews;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> The menu, its settings, the purchases, and what is kept between runs. </summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void TheMenuShowsRankXpCurrencyAndFoldedSettings()
        {
            Load();

            string l_Screen = Screen();
            Assert.Contains("RankName: ROOKIE", l_Screen);
            Assert.Contains("Rank=Ranks/ROOKIE", l_Screen);
            // A new player starts at ROOKIE with 0 of the 20 XP the next rank needs.
            Assert.Contains("Xp: 0/20", l_Screen);
            Assert.Contains("XpBar=0.00", l_Screen);
            Assert.Contains("[CurrencyView] Currency: 0", l_Screen);
            Assert.Contains("[SettingsView] <Settings>", l_Screen);
            // The settings start folded: buttons such as Vibration are off screen until Settings
            // is pressed.
            Assert.DoesNotContain("<Vibration", l_Screen);
            Assert.DoesNotContain("ShopNovelty", l_Screen);
            Assert.False(TheBall.gameObject.activeSelf);
        }

        [Fact]
        public void SettingsUnfoldAndTheVibrationChoiceIsKeptAndObeyed()
        {
            Load();
            Press("Settings");
            Assert.Contains("<Vibration=Icons/VibrationOn>  <Music=Icons/MusicOn>  <Restore>  <GDPR>  <NoAds>", Screen());

            Press("Vibration");
            // Pressing Vibration turns the setting off in UserInfo and switches the icon sprite.
            Assert.False(Find<UserInfo>().IsVibration);
            Assert.Equal("Icons/VibrationOff", Find<SettingsView>().m_VibrationImage.sprite.name);
            Press("Music");
            // Music is stored in PlayerPrefs under "Music", read here with 1 as the default, so 0
            // means the press turned it off.
            Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
            Press("GDPR");
            Press("Restore");
            Assert.Contains("[sdk] GDPR settings shown", m_Log.ToString());
            Assert.Contains("[store] restore: nothing to restore", m_Log.ToString());
            // A second press on Settings folds the buttons away again.
            Press("Settings");
            Assert.DoesNotContain("<Vibration", Screen());

            // After Restart both choices are still off, and giving the human the ball logs no
            // medium haptic while vibration is off.
            Restart();
            Press("Settings");
            Assert.Contains("<Vibration=Icons/VibrationOff>  <Music=Icons/MusicOff>", Screen());
            Press("Play");
            m_Log.Clear();
            TheBall.Holder = Human;
            Assert.DoesNotContain("[haptic] Medium", m_Log.ToString());
            Assert.False(Find<UserInfo>().IsVibration);
        }

        [Fact]
        public void APackAsksTheStoreWhichAnswersUnpaid()
        {
            Load();
            Press("+");
            Assert.Contains("[IAPView] <Diamond1>  <Diamond2>  <Diamond3>  <Diamond4>  <Diamond5>  <Close>", Screen());
            // The store answers this request as unpaid, so a failure reward view appears and no
            // currency is added.
            Press("Diamond2");

            Assert.Contains("[RewardView] Title: PURCHASE FAILED", Screen());
            Assert.Equal(0, Find<UserInfo>().Currency);
            Press("OK");
            Press("Close");
            Assert.DoesNotContain("[IAPView]", Screen());
        }

        [Fact]
        public void ACompletedPurchaseGivesItsDiamondsOrRemovesTheAds()
        {
            Load();
            // Takes the first MonoBehaviour that implements the purchase callback, so the test can
            // report purchases the way the store does.
            Dradeno.Sauce.Internal.IPurchaseDelegate l_Store = (Dradeno.Sauce.Internal.IPurchaseDelegate)Object.FindObjectsOfType<MonoBehaviour>().First(_B => _B is Dradeno.Sauce.Internal.IPurchaseDelegate);
            // Reads a button's bundle id; the true argument also searches inactive objects, which
            // include the NoAds button inside the folded settings.
            string Id(string _Button) => Object.FindObjectsOfType<Dradeno.Sauce.Components.PurchaseButton>(true).First(_B => _B.name == _Button).m_BundleId;

            l_Store.OnPurchaseComplete(Id("Diamond2"));
            // A completed Diamond2 purchase shows a reward of 1050 and adds it to the currency.
            Assert.Contains("[RewardView] Title: YOU RECEIVED  Desc: 1050", Screen());
            Assert.Contains("Currency: 1050", Screen());

            l_Store.OnPurchaseComplete(Id("NoAds"));
            Assert.True(DradenoSauce.IsPremium());
            Assert.Contains("NO-ADS PURCHASED!", Screen());
            // An id with an unknown suffix must change nothing: the currency stays at 1050.
            l_Store.OnPurchaseComplete(Id("NoAds") + ".unknown");
            Assert.Equal(1050, Find<UserInfo>().Currency);
            m_Log.Clear();
            // With premium on, a request for a full screen ad logs no interstitial and leaves the
            // menu in place.
            Find<AdsManager>().ShowFS();
            Engine.RunFrames(2);
            Assert.DoesNotContain("interstitial", m_Log.ToString());
            Assert.Equal(GamePhase.MAIN_MENU, Phase);
            Press("Settings");
            Assert.DoesNotContain("<NoAds>", Screen());
        }

        [Fact]
        public void XpCurrencyMatchesEquipmentUnlocksPitchAndNameAreKeptBetweenRuns()
        {
            Load();
            // The name reads "YouAnn" after the restart, so the starting name is "You".
            Find<UserInfo>().Name = Find<UserInfo>().Name + "Ann";
            Find<UserInfo>().Currency = 120;
            // 30 XP is the 20 that reach AMATEUR plus 10 toward the next 40, which the menu shows
            // as "Xp: 10/40".
            Find<RankingManager>().XP = 30;
            Find<InventoryManager>().GetBallSkin(1).Unlocked = true;
            Find<InventoryManager>().Equip(ShopView.EShopCategory.BALL, 1);
            Find<UserInfo>().NbMatchPlayed = Find<UserInfo>().NbMatchPlayed + 2;
            Find<PitchManager>().PitchIndex = 2;

            Restart();
            Assert.Equal("YouAnn", Find<UserInfo>().Name);
            Assert.Contains("Currency: 120", Screen());
            Assert.Contains("RankName: AMATEUR  Rank=Ranks/AMATEUR  Xp: 10/40", Screen());
            Assert.Equal(1, Find<InventoryManager>().GetBallSkin().m_SkinID);
            Assert.True(Find<InventoryManager>().GetBallSkin(1).Unlocked);
            Assert.Equal(2, Find<UserInfo>().NbMatchPlayed);
            // Only the pitch at the stored index 2 is active after the restart.
            Assert.True(Object.FindObjectsOfType<Pitch>(true)[2].gameObject.activeSelf);
            Assert.False(Object.FindObjectsOfType<Pitch>(true)[0].gameObject.activeSelf);
        }

        [Fact]
        public void EveryButtonGivesALightHaptic()
        {
            Load();
            Press("Settings");
            Press("Settings");
            Press("+");
            Press("Close");
            Press("HapticDemo");
            Press("Medium");
            // Six presses give exactly six "[haptic] Light" lines; the log is split on newlines
            // and each line is compared whole.
            Assert.Equal(6, m_Log.ToString().Split('\n').Count(_L => _L == "[haptic] Light"));
        }
    }
}
