using System;
using System.Collections.Generic;
using System.Linq;
using Dradeno.LevelViews;
using Dradeno.Sauce.Components;
using UnityEngine;
using UnityEngine.UI;
using static Play.SceneKit;

namespace Play
{
    /// <summary>
    /// Every view of the game's canvas, with the texts, images and buttons it reads, wired as the
    /// scene wires them.
    /// </summary>
    public static class Views
    {
        public static void Build(Transform _Canvas)
        {
            ((RectTransform)_Canvas).sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
            GameObject l_Menu = Panel("MainMenuView", _Canvas);
            ((RectTransform)l_Menu.transform).sizeDelta = ((RectTransform)_Canvas).sizeDelta;
            MainMenuView l_MainMenu = l_Menu.Add<MainMenuView>();
            l_MainMenu.m_RankName = Label("RankName", l_Menu.transform);
            l_MainMenu.m_RankImg = Img("Rank", l_Menu.transform);
            l_MainMenu.m_XpText = Label("Xp", l_Menu.transform);
            l_MainMenu.m_ProgressBar = Child<Slider>("XpBar", l_Menu.transform);
            Btn("Play", l_Menu.transform, l_MainMenu.OnPlayButton);
            Button l_Shop = Btn("Shop", l_Menu.transform, l_MainMenu.OnShopButton);
            l_MainMenu.m_ShopNovelty = Icon("ShopNovelty", l_Shop.transform, "Icons/New");
            Image l_Logo = Img("Logo", l_Menu.transform);
            l_Logo.rectTransform.sizeDelta = new Vector2(2400, 300);
            l_Logo.gameObject.Add<ZendaTra.Scaler>();
            CommonScripts l_Common = l_Menu.Add<CommonScripts>();
            Btn("BallDemo", l_Menu.transform, l_Common.doLoadBallDemoScene);
            Btn("HapticDemo", l_Menu.transform, l_Common.doLoadHapticDemoScene);

            GameObject l_CurrencyRoot = Panel("CurrencyView", _Canvas);
            l_CurrencyRoot.Add<Animator>();
            CurrencyView l_Currency = l_CurrencyRoot.Add<CurrencyView>();
            l_Currency.m_CurrencyText = Label("Currency", l_CurrencyRoot.transform);
            Btn("+", l_CurrencyRoot.transform, l_Currency.OnIAPButton);

            BuildSettings(_Canvas);
            BuildProgression(_Canvas);
            GameObject l_RvButton = BuildTimeStop(_Canvas);

            GameObject l_FailureRoot = Panel("FailureView", _Canvas);
            FailureView l_Failure = l_FailureRoot.Add<FailureView>();
            l_Failure.m_GameResultSubView = GameResult(l_FailureRoot.transform);
            l_Failure.m_ContinueButton = Btn("Continue", l_FailureRoot.transform, l_Failure.OnContinueButton).gameObject;
            l_Failure.extraTimeButton = l_RvButton;
            l_RvButton.GetComponent<Button>().onClick.AddListener(l_Failure.OnShowRV);
            Stats(l_FailureRoot.transform);

            GameObject l_SuccessRoot = Panel("SuccessView", _Canvas);
            SuccessView l_Success = l_SuccessRoot.Add<SuccessView>();
            l_Success.m_GameResultSubView = GameResult(l_SuccessRoot.transform);
            l_Success.m_ContinueButton = Btn("Continue", l_SuccessRoot.transform, l_Success.OnContinueButton).gameObject;
            Stats(l_SuccessRoot.transform);

            GameObject l_StarsRoot = Panel("SuccessStarsView", _Canvas);
            SuccessStarsView l_Stars = l_StarsRoot.Add<SuccessStarsView>();
            l_Stars.m_Stars = Enumerable.Range(1, 3).Select(_I => Anim("Star" + _I, l_StarsRoot.transform)).ToList();
            l_Stars.m_ContinueButton = Btn("Continue", l_StarsRoot.transform, l_Stars.OnContinueButton).gameObject;

            BuildRanking(_Canvas);

            GameObject l_BreakRoot = Panel("GameModeBreakView", _Canvas);
            GameModeBreakView l_Break = l_BreakRoot.Add<GameModeBreakView>();
            l_Break.m_GameResultSubView = GameResult(l_BreakRoot.transform);
            Btn("Continue", l_BreakRoot.transform, l_Break.Continue);

            BuildShop(_Canvas);

            GameObject l_IAPRoot = Panel("IAPView", _Canvas);
            IAPView l_IAP = l_IAPRoot.Add<IAPView>();
            for (int i = 1; i <= 5; i++)
            {
                PurchaseButton l_Pack = Btn("Diamond" + i, l_IAPRoot.transform, null).gameObject.Add<PurchaseButton>();
                l_Pack.m_BundleId = "com.studio.ballmayhem.diamond" + i;
                l_Pack.m_PriceText = Label("Price", l_Pack.transform);
            }
            Btn("Close", l_IAPRoot.transform, l_IAP.OnClose);

            GameObject l_RewardRoot = Panel("RewardView", _Canvas);
            RewardView l_Reward = l_RewardRoot.Add<RewardView>();
            l_Reward.m_TitleText = Label("Title", l_RewardRoot.transform);
            l_Reward.m_DescText = Label("Desc", l_RewardRoot.transform);
            l_Reward.m_CurrencyImage = Img("CurrencyIcon", l_RewardRoot.transform);
            l_Reward.m_CurrencyGo = l_Reward.m_CurrencyImage.gameObject;
            Btn("OK", l_RewardRoot.transform, l_Reward.OnContinueButton);

            GameObject l_UnlockRoot = Panel("UnlockPopupView", _Canvas);
            l_UnlockRoot.Add<UnlockPopupView>().m_UnlockItemPopup = Anim("UnlockPopup", l_UnlockRoot.transform);
        }

        static GameObject Icon(string _Name, Transform _Parent, string _Sprite)
        {
            Image l_Image = Img(_Name, _Parent);
            l_Image.sprite = Art(_Sprite);
            return l_Image.gameObject;
        }

        static void BuildSettings(Transform _Canvas)
        {
            GameObject l_Root = Panel("SettingsView", _Canvas);
            SettingsView l_Settings = l_Root.Add<SettingsView>();
            Btn("Settings", l_Root.transform, l_Settings.OnSettingsButton);
            l_Settings.m_ButtonContainer = (RectTransform)Panel("Buttons", l_Root.transform).transform;
            Transform l_Buttons = l_Settings.m_ButtonContainer;
            Button l_Vibration = Btn("Vibration", l_Buttons, l_Settings.OnVibrationButton);
            Button l_Music = Btn("Music", l_Buttons, l_Settings.OnMusicButton);
            Button l_Restore = Btn("Restore", l_Buttons, l_Settings.OnRestoreButton);
            Button l_Gdpr = Btn("GDPR", l_Buttons, l_Settings.OnGdprButton);
            Button l_NoAds = Btn("NoAds", l_Root.transform, l_Settings.OnNoAdsButton);
            l_NoAds.gameObject.Add<PurchaseButton>().m_BundleId = "com.studio.ballmayhem.noads";
            l_Settings.m_Buttons = new List<GameObject> { l_Vibration.gameObject, l_Music.gameObject, l_Restore.gameObject, l_Gdpr.gameObject };
            l_Settings.m_NoAdsButton = l_NoAds.gameObject;
            l_Settings.m_VibrationImage = l_Vibration.GetComponent<Image>();
            l_Settings.m_VibrationSprite = Art("Icons/VibrationOn");
            l_Settings.m_NoVibrationSprite = Art("Icons/VibrationOff");
            l_Settings.m_MusicImage = l_Music.GetComponent<Image>();
            l_Settings.m_MusicSprite = Art("Icons/MusicOn");
            l_Settings.m_NoMusicSprite = Art("Icons/MusicOff");
        }

        static void BuildProgression(Transform _Canvas)
        {
            GameObject l_Root = Panel("ProgressionView", _Canvas);
            Transform l_T = l_Root.transform;
            ProgressionView l_View = l_Root.Add<ProgressionView>();
            l_View.m_GameModeText = Tmp("GameMode", l_T);
            l_View.m_Time = Tmp("Time", l_T);
            l_View.m_NameTeamA = Tmp("NameTeamA", l_T);
            l_View.m_RankTeamA = Img("RankTeamA", l_T);
            l_View.m_ScoreTeamA = Tmp("ScoreTeamA", l_T);
            l_View.m_ScoreTeamA.text = "0";
            l_View.m_ScoreBackgroundTeamA = Img("ScoreBackgroundTeamA", l_T);
            l_View.m_NameTeamB = Tmp("NameTeamB", l_T);
            l_View.m_RankTeamB = Img("RankTeamB", l_T);
            l_View.m_ScoreTeamB = Tmp("ScoreTeamB", l_T);
            l_View.m_ScoreTeamB.text = "0";
            l_View.m_ScoreBackgroundTeamB = Img("ScoreBackgroundTeamB", l_T);
            l_View.Set("m_TimeAnimator", Anim("TimeAnimator", l_T)).Set("m_TimeAlertAnimator", Anim("TimeAlert", l_T))
                  .Set("m_CountdownSprites", new[] { "1", "2", "3", "4", "5", "10", "30" }.Select(_S => Art("Countdown/" + _S)).ToArray())
                  .Set("m_CountDownImage", Img("Countdown", l_T)).Set("m_IaLevel", Label("IaLevel", l_T));
        }

        static GameObject BuildTimeStop(Transform _Canvas)
        {
            GameObject l_Root = Panel("TimeStopView", _Canvas);
            Transform l_T = l_Root.transform;
            TimeStopView l_View = l_Root.Add<TimeStopView>();
            l_View.m_Title = Img("Title", l_T);
            l_View.m_ScoreTeamA = Tmp("ScoreTeamA", l_T);
            l_View.m_ScoreBackgroundTeamA = Img("ScoreBackgroundTeamA", l_T);
            l_View.m_ScoreTeamB = Tmp("ScoreTeamB", l_T);
            l_View.m_ScoreBackgroundTeamB = Img("ScoreBackgroundTeamB", l_T);
            l_View.m_ScoreTime = Tmp("Time", l_T);
            l_View.Set("m_EndTimeIMG", Art("Titles/EndOfTime")).Set("m_TouchDownIMG", Art("Titles/Touchdown")).Set("m_GoldenGoalIMG", Art("Titles/GoldenGoal"));
            Button l_Rv = Btn("ExtraTime", l_T, null);
            l_Rv.gameObject.Add<RVButton>().m_Outline = Img("Outline", l_Rv.transform);
            l_View.m_RvAnimBtn = l_Rv.gameObject;
            l_View.m_RvContinueBtn = Btn("Continue", l_T, l_View.ContinueButton).gameObject;
            return l_Rv.gameObject;
        }

        static void BuildRanking(Transform _Canvas)
        {
            GameObject l_Root = Panel("RankingView", _Canvas);
            Transform l_T = l_Root.transform;
            GameObject l_Popup = Panel("RankPopup", l_T);
            GameObject l_Earned = Panel("CurrencyPopup", l_T);
            Animator l_RankAnimator = l_Root.Add<Animator>();
            l_RankAnimator.AddEvent("Progress", "OnRankVisualTransition");
            l_Root.Add<RankingView>()
                .Set("m_CristauxPop_Up", l_Earned).Set("m_CxEarned", Tmp("CurrencyEarned", l_Earned.transform)).Set("m_CristauxEarnedAnimator", Anim("CurrencyAnimator", l_Earned.transform))
                .Set("m_XPEarned", Tmp("XpEarned", l_T)).Set("m_ProgressBarCurrent", Child<Slider>("XpCurrent", l_T)).Set("m_ProgressBarFinal", Child<Slider>("XpFinal", l_T))
                .Set("m_PopUpRanking", l_Popup).Set("m_RankAnimator", l_RankAnimator).Set("m_RankName", Label("RankName", l_Popup.transform))
                .Set("m_Rank", Img("Rank", l_Popup.transform)).Set("m_RankBanner", Img("RankBanner", l_Popup.transform));
        }

        static void BuildShop(Transform _Canvas)
        {
            GameObject l_Root = Panel("ShopView", _Canvas);
            Transform l_T = l_Root.transform;
            ShopView l_Shop = l_Root.Add<ShopView>();
            l_Shop.m_CategoryButtons = new List<ShopCategoryButton>();
            foreach (ShopView.EShopCategory l_Category in Enum.GetValues(typeof(ShopView.EShopCategory)))
            {
                Button l_Button = Btn(l_Category.ToString(), l_T, null);
                ShopCategoryButton l_CategoryButton = l_Button.gameObject.Add<ShopCategoryButton>();
                l_CategoryButton.m_Category = l_Category;
                l_CategoryButton.m_Icon = l_Button.GetComponent<Image>();
                l_CategoryButton.m_NoveltyIcon = Icon("New", l_Button.transform, "Icons/New");
                l_CategoryButton.m_ActiveSprite = Art("Icons/" + l_Category + "Selected");
                l_CategoryButton.m_InactiveSprite = Art("Icons/" + l_Category);
                l_Button.onClick.AddListener(l_CategoryButton.Click);
                l_Shop.m_CategoryButtons.Add(l_CategoryButton);
            }
            l_Shop.m_Items = new List<ShopItem>();
            for (int i = 1; i <= 6; i++)
            {
                Button l_Button = Btn("Item" + i, l_T, null);
                ShopItem l_Item = l_Button.gameObject.Add<ShopItem>();
                l_Item.m_Icon = Img("Icon", l_Button.transform);
                l_Item.m_Lock = Icon("Lock", l_Button.transform, "Icons/Lock");
                l_Item.m_Novelty = Icon("New", l_Button.transform, "Icons/New");
                l_Item.m_Selection = Icon("Selected", l_Button.transform, "Icons/Selected");
                l_Item.m_Description = Label("Desc", l_Button.transform);
                l_Button.onClick.AddListener(l_Item.OnClick);
                l_Shop.m_Items.Add(l_Item);
            }
            Button l_Buy = Btn("Buy", l_T, l_Shop.OnBuyButton);
            l_Shop.m_BuyText = Label("Price", l_Buy.transform);
            l_Shop.m_BuyButton = l_Buy.gameObject;
            l_Shop.m_InfoText = Label("Info", l_T);
            Btn("Back", l_T, l_Shop.OnBackButton);
        }

        static void Stats(Transform _Parent)
        {
            GameObject l_Root = Panel("Stats", _Parent);
            l_Root.Add<StatsDisplayer>()
                .Set("m_Touchdowns", Label("Touchdowns", l_Root.transform)).Set("m_Tackles", Label("Tackles", l_Root.transform))
                .Set("m_Yards", Label("Yards", l_Root.transform)).Set("m_Dodges", Label("Dodges", l_Root.transform));
        }

        static GameResultSubView GameResult(Transform _Parent)
        {
            GameObject l_Root = Panel("GameResult", _Parent);
            GameResultSubView l_Result = l_Root.Add<GameResultSubView>();

            GameObject l_TimeRoot = Panel("TimeBreak", l_Root.transform);
            TimeBreakSubView l_Time = l_TimeRoot.Add<TimeBreakSubView>();
            l_Time.m_HalfTime = Label("HalfTime", l_TimeRoot.transform, "HALF TIME").gameObject;
            l_Time.m_Quarter = Enumerable.Range(0, 4).Select(_I => Label("Quarter" + _I, l_TimeRoot.transform, "END OF QUARTER " + _I).gameObject).ToArray();
            l_Result.m_TimeBreakSubView = l_Time;

            GameObject l_SeriesRoot = Panel("BestOfSeries", l_Root.transform);
            BestOfSeriesSubView l_Series = l_SeriesRoot.Add<BestOfSeriesSubView>();
            l_Series.m_MatchSeries = Dots(l_SeriesRoot.transform);
            l_Series.m_MatchCount = Enumerable.Range(1, 5).Select(_I => Label("MatchCount" + _I, l_SeriesRoot.transform, "MATCH " + _I).gameObject).ToList();
            l_Series.m_DefeatImage = Label("Defeat", l_SeriesRoot.transform, "DEFEAT").gameObject;
            l_Series.m_VictoryImage = Label("Victory", l_SeriesRoot.transform, "VICTORY").gameObject;
            l_Series.m_TieImage = Label("Tie", l_SeriesRoot.transform, "TIE").gameObject;
            l_Result.m_BestOfSeriesSubView = l_Series;

            GameObject l_StreakRoot = Panel("WinStreak", l_Root.transform);
            WinStreakSubView l_Streak = l_StreakRoot.Add<WinStreakSubView>();
            l_Streak.m_MatchSeries = Dots(l_StreakRoot.transform);
            l_Streak.m_MatchCount = Enumerable.Range(1, 5).Select(_I => Label("StepCount" + _I, l_StreakRoot.transform, "STEP " + _I).gameObject).ToList();
            l_Streak.m_Cursor = Img("Cursor", l_StreakRoot.transform);
            l_Streak.m_DefeatImage = Label("Defeat", l_StreakRoot.transform, "DEFEAT").gameObject;
            l_Streak.m_VictoryImage = Label("Victory", l_StreakRoot.transform, "VICTORY").gameObject;
            l_Streak.m_TieImage = Label("Tie", l_StreakRoot.transform, "TIE").gameObject;
            l_Result.m_WinStreakSubView = l_Streak;
            return l_Result;
        }

        static List<MatchSerieDot> Dots(Transform _Parent)
        {
            List<MatchSerieDot> l_Dots = new List<MatchSerieDot>();
            for (int i = 1; i <= 5; i++)
            {
                GameObject l_Root = Panel("Dot" + i, _Parent);
                l_Root.transform.localPosition = new Vector3(i * 100, 0, 0);
                MatchSerieDot l_Dot = l_Root.Add<MatchSerieDot>();
                l_Dot.m_Dot = Img("Dot", l_Root.transform);
                l_Dot.m_Number = Label("Number", l_Root.transform);
                l_Dot.m_Result = Label("Result", l_Root.transform);
                l_Dots.Add(l_Dot);
            }
            return l_Dots;
        }
    }
}
