/*
 * In-game HUD for the KICKOFF phase: team names, rank icons, scores, game-mode text and the match
 * clock. Showing it refreshes the mode text and tints each team's score background with that
 * team's dark colour from the player manager. Other callers push scores, banners and time through
 * the public setters. The clock update also drives two animators and a countdown image at a fixed
 * set of time values. In the touchdown-streak mode it is blanked instead.
 */
using UnityEngine;
using Dradeno.LevelViews;
using UnityEngine.UI;
using TMPro;

namespace Dradeno.LevelViews {
    public class ProgressionView : View<ProgressionView>
    {
        public TextMeshProUGUI m_Time;
        public TextMeshProUGUI m_GameModeText;

        [Header("Team A")]
        public TextMeshProUGUI m_NameTeamA;
        public TextMeshProUGUI m_ScoreTeamA;
        public Image m_ScoreBackgroundTeamA;
        public Image m_RankTeamA;

        [Header("Team B")]
        public TextMeshProUGUI m_NameTeamB;
        public TextMeshProUGUI m_ScoreTeamB;
        public Image m_ScoreBackgroundTeamB;
        public Image m_RankTeamB;

        [Header("Countdown")]
        [SerializeField] private Animator m_TimeAnimator;
        [SerializeField] private Animator m_TimeAlertAnimator;
        [SerializeField] private Sprite[] m_CountdownSprites;
        [SerializeField] private Image m_CountDownImage;

        PlayerManager  m_PlayerManager;
        GameModeManager m_GameModeManager;
        Managers.GameManager     m_GameManager;

        [Header("Debug Info")]
        [SerializeField] bool m_IsDebugInfoDisplayed;
        [SerializeField] Text m_IaLevel;

        protected override void Awake() {
            base.Awake();
            m_PlayerManager   = SingletonMB<PlayerManager>.Instance;
            m_GameModeManager = SingletonMB<GameModeManager>.Instance;
            m_GameManager     = SingletonMB<Managers.GameManager>.Instance;
        }

        /// <summary>
        /// Any team other than A writes to team B's score text.
        /// </summary>
        public void SetTeamScore(Team _Team, int _Score) {
            if (_Team == Team.A) {
                m_ScoreTeamA.text = _Score.ToString();
            }
            else {
                m_ScoreTeamB.text = _Score.ToString();
            }
        }

        protected override void OnGamePhaseChanged (GamePhase _Gamephase) {
            switch (_Gamephase) {
                case GamePhase.KICKOFF:
                    Show();
                    break;
                default:
                    Hide();
                    break;
            }
        }

        public override void Show () {
            base.Show();
            UpdateGameModeText();
            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
        }

        public void DisplayBanner(Team _Team, Sprite _Rank, string _Name) {
            switch (_Team) {
                case Team.A:
                    m_NameTeamA.text = _Name;
                    m_RankTeamA.sprite = _Rank;
                    break;
                case Team.B:
                    m_NameTeamB.text = _Name;
                    m_RankTeamB.sprite = _Rank;
                    break;
            }
        }

        public void DisplayDebugInfo(TeamData _TeamData) {
            // With the debug flag off the label is cleared, so text from an earlier call never
            // lingers.
            m_IaLevel.text = m_IsDebugInfoDisplayed ? _TeamData.m_TeamName : string.Empty;
        }

        public void UpdateGameModeText() {
            m_GameModeText.text = m_GameModeManager.GameMode.GetCurrentStateText();
        }

        /// <summary>
        /// The time is shown through ToMinutes. Golden-goal time gets a "+" prefix and skips both
        /// the alert animations and the countdown image.
        /// </summary>
        public void SetProgression(int _Time, bool _IsGoldenGoal) {

            if(m_GameModeManager.CurrentModeType == EGameMode.TOUCHDOWN_STREAK)
            {
                m_Time.text = string.Empty;
                return;
            }

            string symbolPrefix = _IsGoldenGoal ? "+" : "";
            symbolPrefix += ToMinutes(_Time);
            
            m_Time.text = symbolPrefix;

            if (!_IsGoldenGoal) {
                // These seven values match the seven cases of SetCountDown; any other time updates
                // only the text.
                if (_Time == 1 || _Time == 2 || _Time == 3 || _Time == 4 || _Time == 5 || _Time == 10 || _Time == 30) {
                    // Animator speed is the inverse of the game manager's multiplier; for example,
                    // a multiplier of 2 plays both clips at half speed.
                    m_TimeAnimator.speed = 1 / m_GameManager.FakeSecondMultiplier;
                    m_TimeAnimator.Play("Bounce");

                    m_TimeAlertAnimator.speed = 1 / m_GameManager.FakeSecondMultiplier;
                    m_TimeAlertAnimator.Play("Display");
                }
                SetCountDown(_Time);
            }
        }

        /// <summary>
        /// Maps the times 1, 2, 3, 4, 5, 10 and 30 to sprite indices 0 to 6, so m_CountdownSprites
        /// needs at least seven entries. Any other time leaves the current sprite in place.
        /// </summary>
        private void SetCountDown(int _Time)
        {
            switch (_Time)
            {
                case 1:
                    m_CountDownImage.sprite = m_CountdownSprites[0];
                    break;
                case 2:
                    m_CountDownImage.sprite = m_CountdownSprites[1];
                    break;

                case 3:
                    m_CountDownImage.sprite = m_CountdownSprites[2];
                    break;

                case 4:
                    m_CountDownImage.sprite = m_CountdownSprites[3];
                    break;

                case 5:
                    m_CountDownImage.sprite = m_CountdownSprites[4];
                    break;

                case 10:
                    m_CountDownImage.sprite = m_CountdownSprites[5];
                    break;

                case 30:
                    m_CountDownImage.sprite = m_CountdownSprites[6];
                    break;
            }
        }

        /// <summary>
        /// Unlike SetTeamScore, a value that is neither A nor B changes nothing.
        /// </summary>
        public void SetTeamColorTo(Team _Team, Color _Color) {
            if (_Team == Team.A) {
                m_ScoreBackgroundTeamA.color = _Color;
            }
            else if (_Team == Team.B) {
                m_ScoreBackgroundTeamB.color = _Color;
            }
        }
    }
}
