/*
 * Tests for the shop and for unlocking through play, driven by pressing named buttons and checked
 * through the screen text and the InventoryManager. Shop item buttons are numbered from 1 while
 * inventory IDs start at 0, so Item2 is ID 1 and Item5 is ID 4. Previewing an item changes the
 * scene without equipping it, buying unlocks and equips it, and both persist across Restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> The shop and the items unlocked by play. </summary>
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Find runs on every access, so after Restart this gives the new scene's manager.
        /// </summary>
        static InventoryManager Inventory => Find<InventoryManager>();

        [Fact]
        public void TheShopPreviewsBuysUnlocksEquipsAndGoesBack()
        {
            Load();
            Find<UserInfo>().Currency = 150;
            Press("Shop");
            Assert.Equal(GamePhase.SHOP, Phase);
            // Item2 is locked behind a video requirement with 0 of 1 watched.
            Assert.Contains("<Item2>  Lock=Icons/Lock  Desc: WATCH A VIDEO 0/1", Screen());

            // Previewing Item4 recolors the pitch but leaves color 0 equipped.
            Press("Item4");
            Assert.Equal(new Color(0.1f, 0.7f, 0.2f), Object.FindObjectsOfType<Pitch>(true)[0].GetComponentsInChildren<MeshRenderer>()[0].material.color);
            Assert.Equal(0, Inventory.GetEquippedID(ShopView.EShopCategory.COLOR));

            Press("Item2");
            Press("Buy");
            Assert.True(Inventory.GetTeamColor(1).Unlocked);
            Assert.Equal(1, Inventory.GetEquippedID(ShopView.EShopCategory.COLOR));

            // Item5 is too costly for what is left, so buying shows the currency message and color
            // 4 stays locked.
            Press("Item5");
            Press("Buy");
            Assert.Contains("Info: NOT ENOUGH CURRENCY", Screen());
            Assert.False(Inventory.GetTeamColor(4).Unlocked);

            Press("BALL");
            Assert.Contains("Icon=Icons/BallGold", Screen());
            Press("Item2");
            Assert.Equal(1, Object.FindObjectsOfType<BallSkin>().Single().m_SkinID);
            Press("Buy");
            // Starting from 150, the two purchases together leave 50.
            Assert.Contains("Currency: 50", Screen());
            Assert.Equal(1, Inventory.GetEquippedID(ShopView.EShopCategory.BALL));

            Press("CELEBRATION");
            Press("Item2");
            Assert.Equal("dance_01_Chicken", Find<CelebrationManager>().transform.Find("ShopStage").GetComponentInChildren<PlayerSkinController>().Animator.CurrentState);
            // The skin is only previewed; going Back restores the equipped skin 0 and re-enables
            // the human's first skin object.
            Press("SKIN");
            Press("Item2");
            Press("Back");
            Assert.Equal(GamePhase.MAIN_MENU, Phase);
            Assert.Equal(0, Inventory.GetPlayerSkin().m_SkinID);
            Assert.True(Human.SkinController.GetComponentsInChildren<PlayerSkin>(true)[0].gameObject.activeSelf);

            // The equipped color and ball skin persist across Restart.
            Restart();
            Assert.Equal(1, Inventory.GetEquippedID(ShopView.EShopCategory.COLOR));
            Assert.Equal(1, Inventory.GetBallSkin().m_SkinID);
        }

        [Fact]
        public void NewItemsCarryNoveltyBadgesUntilSeen()
        {
            Load();
            // Ball skin 2 is unlocked directly, and the menu is checked for the badge after one
            // trip into the shop and back.
            Inventory.GetBallSkin(2).Unlocked = true;
            Press("Shop");
            Press("Back");
            Assert.Contains("ShopNovelty=Icons/New", Screen());
            Press("Shop");
            Assert.Contains("<BALL=Icons/BALL>  New=Icons/New", Screen());

            Press("BALL");
            // Ball skin ID 2 is shop Item3, and it carries the New badge until the BALL tab has
            // been opened.
            Assert.Contains("<Item3>  Icon=Icons/BallFire  New=Icons/New", Screen());
            Press("Back");
            Assert.DoesNotContain("ShopNovelty", Screen());
        }

        [Fact]
        public void PlayCountsTowardLockedItemsAndAnUnlockShowsThePopup()
        {
            Load();
            UnlockableData l_Green = Inventory.GetTeamColor(3);
            // Color 3 starts at progress 2, and a won three-unit match is enough to unlock it.
            l_Green.Progress = 2;
            UnlockableData l_RunYards = Inventory.GetCelebration(3);
            Game.ChangeGameTime(3);
            Press("Play");
            Touchdown(Human);
            WaitFor(GamePhase.SUCCESS, 10);

            Assert.True(l_Green.Unlocked);
            Assert.Equal(1f, Inventory.GetBallSkin(2).Progress);
            Assert.Equal(1f, Inventory.GetPlayerSkin(1).Progress);
            // The run-yards celebration gains progress from the yards run during the match,
            // expected between 40 and 50.
            Assert.InRange(l_RunYards.Progress, 40f, 50f);
            Assert.Contains("UnlockPopup~Unlock", Screen());
        }
    }
}
