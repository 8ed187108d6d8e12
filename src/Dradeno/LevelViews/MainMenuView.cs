/*
 * Main-menu view: it is visible only in the MENU phase and offers buttons that switch the game to
 * play or to the shop. Each time it is shown, it refills the rank panel from the ranking manager's
 * current XP.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Dradeno.LevelViews;

namespace Dradeno.LevelViews {
    public class MainMenuView : View<MainMenuView> {

        public Text     m_RankName;
        public Image    m_RankImg;
        public Slider   m_ProgressBar;
        public Text     m_XpText;
        public GameObject m_ShopNovelty; 

        InventoryManager m_Inventory;
        RankingManager m_RankingManager;

        protected override void Awake() {
            base.Awake();
            m_Inventory = SingletonMB<InventoryManager>.Instance;
            m_RankingManager = SingletonMB<RankingManager>.Instance;
        }

        public void OnPlayButton() {
            // The game-start event fires before the change to GAME, so its listeners run before
            // the phase switches.
            SingletonMB<Managers.GameManager>.Instance.OnGameStart.Invoke();
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.GAME);
        }

        public void OnShopButton() {
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.SHOP);
        }

        protected override void OnGamePhaseChanged (GamePhase _Gamephase) {
            switch (_Gamephase) {
                case GamePhase.MENU:
                    Show();
                    break;
                default:
                    Hide();
                    break;
            }
            
        }

        public override void Show () {
            base.Show();
            var rank = m_RankingManager.Rank(m_RankingManager.XP);
            var name = rank.RankName;
            // A non-zero champion level is appended after a space, so rank name N with level 3
            // reads "N 3"; level 0 shows the name alone.
            if (rank.ChampionLevel != 0) {
                name = $"{name} {rank.ChampionLevel}";
            }
            m_RankName.text = name;
            m_RankImg.sprite = rank.SpriteRank;

            // The text shows XP within the rank over the XP needed, and the bar takes the rank's
            // progress value.
            m_XpText.text = $"{rank.Xp}/{rank.XpToReach}";
            m_ProgressBar.value = rank.Progress;
            // The shop badge follows the inventory's novelty flag again on every show.
            m_ShopNovelty.SetActive(m_Inventory.ContainsNovelty);
        }
    }
}
