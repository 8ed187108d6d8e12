/*
 * Success-screen view: it is shown only in the SUCCESS phase, with the result sub-view and
 * continue button, and hidden in every other phase. Its continue button may first try an
 * interstitial before the full-screen ad call.
 */
using UnityEngine;
using Dradeno.LevelViews;
using Managers;

namespace Dradeno.LevelViews
{
    public class SuccessView : View<SuccessView>
    {
        public GameObject m_ContinueButton;
        
        RVButton          m_RVButton;
        public GameResultSubView m_GameResultSubView;

        [HideInInspector] public StatsDisplayer m_StatsDisplayer;
        Managers.GameManager m_GameManager;
        PlayerManager  m_PlayerManager;
        AdsManager     m_AdsManager;

        protected override void Awake()
        {
            base.Awake();
            m_GameManager = SingletonMB<Managers.GameManager>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            m_AdsManager    = SingletonMB<AdsManager>.Instance;
            m_StatsDisplayer = GetComponentInChildren<StatsDisplayer>();
        }

        public void OnContinueButton() {
            // The counter lives on XRHandler and grows on every press, so an interstitial is tried
            // on the 2nd, 4th, 6th press and so on, if one is available. The full-screen ad call
            // follows either way.
            XRHandler.interstitialCounter++;
            if (XRHandler.interstitialCounter % 2 == 0 && XRHandler.IsInterstitalAvailable()) {
                XRHandler.ShowInterstitial(null);
            }
            m_AdsManager.ShowFS();
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            switch (_Gamephase)
            {
                case GamePhase.SUCCESS:
                    Show(_Gamephase);
                    break;
                default:
                    Hide();
                    break;
            }

        }

        /// <summary>
        /// The phase argument is unused; the base Show runs first, then the sub-view and the
        /// button.
        /// </summary>
        public void Show(GamePhase _Phase)
        {
            Show();
            m_GameResultSubView.Show();
            m_ContinueButton.SetActive(true);
        }


        public override void Hide()
        {
            base.Hide();
            m_GameResultSubView.Hide();
            m_ContinueButton.SetActive(false);
        }
    }

}
