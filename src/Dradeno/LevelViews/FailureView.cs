/*
 * Failure-screen view: it is shown only in the FAILURE phase and hidden in every other phase, with
 * the result sub-view and a continue button. It also offers a limited number of rewarded videos
 * for extra time. Each extra-time try draws from a static ad allowance. A watched video asks the
 * game manager for extra time, while a skipped, failed or unavailable video refreshes XP for the
 * failure phase instead.
 */
using UnityEngine;
using Dradeno.LevelViews;
using UnityEngine.Events;
using Managers;

namespace Dradeno.LevelViews {
    public class FailureView : View<FailureView> {

        public GameObject m_ContinueButton;
        public GameResultSubView m_GameResultSubView;
        public GameObject extraTimeButton;

        [HideInInspector]public StatsDisplayer m_StatsDisplayer;
        Managers.GameManager m_GameManager;
        PlayerManager m_PlayerManager;
        AdsManager         m_AdsManager;

		/// <summary>
		/// Shared by every instance and kept for the whole run of the app; starting at 2, the
		/// extra-time offer works twice, after which pressing the button only hides it.
		/// </summary>
		public static int AdCapacity = 2;

        protected override void Awake() {
            base.Awake();
            m_GameManager = SingletonMB<Managers.GameManager>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            m_AdsManager    = SingletonMB<AdsManager>.Instance;
            m_StatsDisplayer = GetComponentInChildren<StatsDisplayer>();
        }

        public void OnContinueButton() {
            m_AdsManager.ShowFS();
        }

		public void OnShowRV(){
			if (CanWatchAd ()) {
				// The allowance is spent before availability is checked, so a try with no video
				// ready still uses one.
				AdCapacity--;
				if (XRHandler.IsRewardedVideoAvailable ()) {
					// Every branch hides the extra-time button, so it can be used once per failure
					// screen whatever the outcome.
					XRHandler.ShowRewardedVideo (_Watched => {
						if (_Watched) {
							extraTimeButton.SetActive(false);
							SingletonMB<Managers.GameManager> .Instance.LoadExtraTime();
						} else {
							extraTimeButton.SetActive(false);
							SingletonMB<RankingManager> .Instance.RefreshXP(GamePhase.FAILURE);
						}
					});
				}
				else{
					extraTimeButton.SetActive(false);
					SingletonMB<RankingManager> .Instance.RefreshXP(GamePhase.FAILURE);
				}
			} else {
				extraTimeButton.SetActive(false);
			}
		}

		static bool CanWatchAd(){
			if (AdCapacity > 0) {
				return true;
			}
			return false;
		}

        protected override void OnGamePhaseChanged (GamePhase _Gamephase) {
            switch (_Gamephase) {
                case GamePhase.FAILURE:
                    Show(_Gamephase);
                    break;
                default:
                    Hide();
                    break;
            }
        }

        /// <summary>
        /// The phase argument is not used; the base view is shown first, then the result sub-view
        /// and the continue button.
        /// </summary>
        public void Show (GamePhase _Phase) {
            Show();
            m_GameResultSubView.Show ();
            m_ContinueButton.SetActive(true);
        }

        public override void Hide() {
            base.Hide();
            m_GameResultSubView.Hide ();
            m_ContinueButton.SetActive(false);
        }
    }
}
