/*
 * Shows the match-stoppage overlay as the game phase changes. TOUCHDOWN, OVERTIME and ENDTIME
 * display a title sprite with both scores, the remaining time and team colors. EXTRATIME shows the
 * RV buttons with a countdown animation, and any other phase hides the view. The public button
 * handlers end the match through GameManager, move to FAILURE, or, in overtime, restart from
 * kickoff. m_RV is cached from m_RvAnimBtn in Awake, and every path that stops the countdown
 * animation relies on it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Managers;

namespace Dradeno.LevelViews
{

    public class TimeStopView : View<TimeStopView>
    {
        [Header("Buttons")]
        public GameObject m_RvContinueBtn;
        public GameObject m_RvAnimBtn;
        private RVButton m_RV;

        [Header("TEAM A")]
        public TextMeshProUGUI m_ScoreTeamA;
        public Image m_ScoreBackgroundTeamA;

        [Header("TEAM B")]
        public TextMeshProUGUI m_ScoreTeamB;
        public Image m_ScoreBackgroundTeamB;

        [Header("TIME")]
        public TextMeshProUGUI m_ScoreTime;
        
        [Header("TITLE")]
        public Image m_Title;
        [SerializeField] private Sprite m_EndTimeIMG;
        [SerializeField] private Sprite m_TouchDownIMG;
        [SerializeField] private Sprite m_GoldenGoalIMG;

        private GameManager m_GameManager;
        private PlayerManager m_PlayerManager;
        
        protected override void Awake()
        {
            base.Awake();
            m_GameManager = SingletonMB<GameManager>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            // m_RvAnimBtn must carry an RVButton component, because the handlers below call
            // StopCountdownAnimation on the cached reference.
            m_RV = m_RvAnimBtn.GetComponent<RVButton>();
        }
        

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            switch (_Gamephase)
            {
                case GamePhase.TOUCHDOWN:
                    Show(m_TouchDownIMG);
                    break;
                case GamePhase.OVERTIME:
                    Show(m_GoldenGoalIMG);
                    // Show(Sprite) deactivates the continue button, so it has to be turned back on
                    // after that call for overtime.
                    m_RvContinueBtn.SetActive(true);
                    break;
                case GamePhase.EXTRATIME:
                    ShowRVButton();
                    break;
                case GamePhase.ENDTIME:
                    Show(m_EndTimeIMG);
                    break;
                default:
                    m_RvContinueBtn.SetActive(false);
                    Hide();
                    break;
            }
        }
        
        public void OnRvContinueButton()
        {
            // GameOver picks the next phase from the match result; the countdown animation is
            // stopped and the button hidden afterwards.
            m_GameManager.GameOver();
            m_RV.StopCountdownAnimation();
            m_RvContinueBtn.SetActive(false);
        }
        
        /// <summary>
        /// GOLDEN GOAL
        /// </summary>
        public void ContinueButton()
        {
            // The counter is incremented before the test, so presses 2, 4, 6 and so on show an
            // interstitial when one is available, and odd presses never do.
            XRHandler.interstitialCounter++;
            if (XRHandler.interstitialCounter % 2 == 0 && XRHandler.IsInterstitalAvailable())
                XRHandler.ShowInterstitial();
            // m_FsmManager is inherited from the base view, and its current phase picks the branch
            // below.
            GamePhase gamePhase = m_FsmManager.currentPhase;

            // If NOT OT => defeat
            if (gamePhase != GamePhase.OVERTIME)
            {
                ContinueToDefeat();
            }
            // If OT => load kickoff
            else
            {
                // LoadKickOff is passed as the callback, so the kickoff restart is handed to the
                // interstitial call instead of being run here.
                DradenoSauce.ShowInterstitial(m_GameManager.LoadKickOff);
            }
        }
        
        public void ContinueToDefeat()
        {
            // The phase is set to FAILURE first, and XP is then refreshed for that same phase
            // before the animation and button are cleared.
            m_FsmManager.ChangePhase(GamePhase.FAILURE);
            SingletonMB<RankingManager>.Instance.RefreshXP(GamePhase.FAILURE);
            m_RV.StopCountdownAnimation();
            m_RvContinueBtn.SetActive(false);
        }

        public void ShowRVButton()
        {
            // The title is hidden so only the buttons and scores show. Show() here is the base
            // no-argument call, not Show(Sprite), which would hide these buttons again.
            m_Title.gameObject.SetActive(false);
            m_RvContinueBtn.SetActive(true);
            m_RvAnimBtn.SetActive(true);
            m_RV.StartCountDownAnimation();
            Show();
        }
        
        public void Show(Sprite _Image)
        {
            // Both RV buttons are hidden first, so callers that want the continue button must
            // enable it after this call.
            m_RvContinueBtn.SetActive(false);
            m_RvAnimBtn.SetActive(false);
            m_Title.gameObject.SetActive(true);
            Show();
            m_Title.sprite = _Image;
            // Scores and time are read from GameManager on every call; TimeLeft is formatted
            // through ToMinutes.
            m_ScoreTeamA.text = m_GameManager.ScoreTeamA.ToString();
            m_ScoreTeamB.text = m_GameManager.ScoreTeamB.ToString();
            m_ScoreTime.text = ToMinutes(m_GameManager.TimeLeft);
            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
        }

        public void SetTeamColorTo(Team _Team, Color _Color)
        {
            // Only Team.A and Team.B are handled, so any other value leaves both backgrounds
            // unchanged.
            switch (_Team)
            {
                case Team.A:
                    m_ScoreBackgroundTeamA.color = _Color;
                    break;
                case Team.B:
                    m_ScoreBackgroundTeamB.color = _Color;
                    break;
            }
        }
    }
}
