/*
 * Runs the match clock, the score and the end-of-match flow, reacting to FSM phase changes and
 * ball touchdowns. The clock is a repeating CountDown that runs only while the phase is KICKOFF,
 * ticking at an interval that fits the game duration into the real duration. TimeLeft is derived
 * from the tick count. When time runs out, or a goal is scored in overtime, the active game mode
 * decides whether the match is over. GameOver then routes by match result to extra time, overtime
 * or the final SUCCESS/FAILURE phase, with delayed steps leaving feedback phases on screen first.
 */
using UnityEngine;
using UnityEngine.Events;
using Dradeno.LevelViews;

namespace Managers
{
    public class GameManager : SingletonMB<GameManager>
    {
        [SerializeField] private int m_RealDuration;
        [SerializeField] private int m_GameDuration;
        [SerializeField] private int m_ExtraTimeDuration;
        [SerializeField] private int m_ScoreTeamA;
        [SerializeField] private int m_ScoreTeamB;
        /// <summary>
        /// Counts game seconds elapsed. TimeLeft is m_GameDuration minus this count, so TimeLeft
        /// falls during normal play and rises in overtime.
        /// </summary>
        private int m_CountDown;

        private ProgressionView m_ProgressionView;
        private Ball m_Ball;
        private PlayerManager m_PlayerManager;
        private FSMManager m_FsmManager;
        private UserInfo m_UserInfo;
        private CurrencyView m_CurrencyView;
        private GameModeManager m_GameModeManager;
        
        private ActionDelayManager m_ActionDelayer;

        /// <summary>
        /// When set, CountDown counts upward, TimerEnd is no longer triggered by the clock, and
        /// touchdowns are routed to OvertimeGoal.
        /// </summary>
        private bool m_IsOverTime;
        private bool m_IsExtraTime;

        [SerializeField] 
        private bool m_OverTimeActive = true;
        [SerializeField]
        private bool m_ExtraTimeActive = true;

        public UnityAction OnGameOverCountDown = delegate { };
        public UnityAction<GamePhase> OnGameOver = delegate { };
        public UnityAction OnGameStart = delegate { };

        private bool m_Playing;

        /// <summary>
        /// Real seconds per game second; it is also the interval used by InvokeRepeating.
        /// </summary>
        private float m_FakeSecondMultiplier;

        public MatchResult MatchResult
        {
            get
            {
                // An active game mode's own result takes precedence, and the score comparison is
                // only a fallback.
                if(m_GameModeManager != null && m_GameModeManager.GameMode != null)
                {
                    return m_GameModeManager.GameMode.MatchResult;
                }

                if (ScoreTeamA < ScoreTeamB)
                    return MatchResult.Defeat;

                if (ScoreTeamA > ScoreTeamB)
                    return MatchResult.Success;

                return MatchResult.Draw;
            }
        }

        public int TimeLeft
        {
            // For example, a duration of 90 after 30 ticks gives 60.
            get { return m_GameDuration - m_CountDown; }
        }
        
        public bool OverTimeActive
        {
            get
            {
                return m_OverTimeActive;
            }
            set
            {
                m_OverTimeActive = value;
            }
        }

        public bool ExtraTimeActive
        {
            get
            {
                return m_ExtraTimeActive;
            }
            set
            {
                m_ExtraTimeActive = value;
            }
        }

        public int ScoreTeamA
        {
            get
            {
                return m_ScoreTeamA;
            }
        }

        public int ScoreTeamB
        {
            get
            {
                return m_ScoreTeamB;
            }
        }

        public int GameDuration
        {
            get
            {
                return m_GameDuration;
            }
        }

        public float FakeSecondMultiplier
        {
            get
            {
                return m_FakeSecondMultiplier;
            }
        }

        private void Awake()
        {
            m_ScoreTeamA = 0;
            m_ScoreTeamB = 0;
            m_ProgressionView = SingletonMB<ProgressionView>.Instance;
            m_ActionDelayer = SingletonMB<ActionDelayManager>.Instance;
            m_FsmManager = SingletonMB<FSMManager>.Instance;
            m_Ball = SingletonMB<Ball>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            m_UserInfo = SingletonMB<UserInfo>.Instance;
            m_CurrencyView = SingletonMB<CurrencyView>.Instance;
            m_GameModeManager = SingletonMB<GameModeManager>.Instance;
            
            m_CurrencyView.SetCurrency(m_UserInfo.Currency);
            m_Ball.OnTouchDown += OnTouchDown;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChange;
        }

        private void Start()
        {
            // Start runs after Awake and overrides any inspector durations: 60 real seconds for 90
            // game seconds by default, with two player cohorts getting other pairs.
            m_RealDuration = 60;
            m_GameDuration = 90;
            if (DradenoSauce.GetPlayerCohort() == "With_AB7_GameSession90s")
            {
                m_RealDuration = 90;
                m_GameDuration = 120;
            }

            // DELTA TIME TEST
            if (DradenoSauce.GetPlayerCohort() == "With_AB16_ControlV4")
            {
                // 1s IRL = 1s in - game
                m_RealDuration = 120;
                // Equal durations give a multiplier of 1, so the clock runs in real time.
                m_GameDuration = 120;
            }
        }

        private void SetCountDownTo(bool _IsOn)
        {
            if (_IsOn)
            {
                // Calcul a multiplier that change the countdown speed to synch game duration with real duration
                m_FakeSecondMultiplier = (float)m_RealDuration / (float)m_GameDuration;

                // A zero real duration would give a zero interval, and 0/0 gives NaN; either case
                // falls back to one tick per real second.
                if (Mathf.Approximately(m_RealDuration, 0) || float.IsNaN(m_FakeSecondMultiplier))
                {
                    m_FakeSecondMultiplier = 1f;
                }
                // For example, 60 real over 90 game gives 0.667, so CountDown fires every 0.667 s
                // and 90 ticks take 60 s. The first tick fires immediately each time the clock
                // starts.
                InvokeRepeating("CountDown", 0, m_FakeSecondMultiplier);
            }
            else
            {
                CancelInvoke("CountDown");
            }
        }

        private void OnGamePhaseChange(GamePhase _Gamephase)
        {
            // Every phase change starts or stops the clock, so it runs only in KICKOFF and any
            // other phase, including TOUCHDOWN and ENDTIME, cancels it.
            SetCountDownTo(_Gamephase == GamePhase.KICKOFF);

            switch (_Gamephase)
            {
                case GamePhase.GAME:
                    m_GameModeManager.GameMode.OnGameInit();
                    break;
                case GamePhase.KICKOFF:
                    m_PlayerManager.Reset();
                    m_PlayerManager.AllowPlayersMovement();
                    m_Playing = true;
                    break;
                case GamePhase.SUCCESS:
                case GamePhase.FAILURE:
                    m_UserInfo.NbMatchPlayed++;
                    break;
            }
        }
        
        private void OnTouchDown(Team _ScoringTeam, Player _Player)
        {
            // The score is incremented and displayed before the game mode is told and before the
            // phase changes.
            m_ProgressionView.SetTeamScore(_ScoringTeam, ScoreTouchDown(_ScoringTeam));
            m_GameModeManager.GameMode.OnTouchDown(_ScoringTeam);
            TransitionTo(GamePhase.TOUCHDOWN);
        }

        private int ScoreTouchDown(Team _ScoringTeam)
        {
            if (_ScoringTeam == Team.A)
            {
                m_ScoreTeamA++;
                return m_ScoreTeamA;
            }
            else
            {
                m_ScoreTeamB++;
                return m_ScoreTeamB;
            }
        }

        private void CountDown()
        {
            // In overtime each tick decrements the count, so TimeLeft climbs 1, 2, 3 and so on,
            // and the end-of-time check below is skipped.
            m_CountDown += !m_IsOverTime ? 1 : -1;
            m_ProgressionView.SetProgression(TimeLeft, m_IsOverTime);
            // TimerEnd clears m_Playing, so later ticks that still read zero or less do not call
            // it again.
            if (TimeLeft <= 0 && m_Playing && !m_IsOverTime)
            {
                TimerEnd();
            }
        }

        public bool IsGoldenGoal()
        {
            return m_IsOverTime;
        }

        public void TimerEnd()
        {
            m_Playing = false;
            // The game mode is notified first, then asked whether the match is over. If it is not,
            // ENDTIME shows for 2 seconds before a game-mode break.
            m_GameModeManager.GameMode.OnGameOver();
            if (m_GameModeManager.GameMode.IsOver())
            {
                GameOver();
            }
            else
            {
                m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                m_ActionDelayer.DelayAction(2, () => TransitionTo(GamePhase.GAME_MODE_BREAK));
            }
        }

        public void OvertimeGoal()
        {
            m_Playing = false;
            m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);
            if (m_GameModeManager.GameMode.IsOver()) 
            {
                // The 3-second delay leaves the TOUCHDOWN phase showing before GameOver runs.
                m_ActionDelayer.DelayAction(3, () => GameOver());
            }
            else
            {
                TransitionTo(GamePhase.GAME_MODE_BREAK);
            }
        }

        public void GameOver()
        {
            // A defeat without extra time, or a draw without overtime, ends the match as a win does.
            switch (MatchResult)
            {
                case MatchResult.Defeat:
                    // Defeat with extra time active passes through ENDTIME for 2 seconds before
                    // EXTRATIME.
                    if (ExtraTimeActive)
                        TransitionTo(GamePhase.EXTRATIME);
                    else
                        goto default;
                    break;
                case MatchResult.Draw:
                    // A draw with overtime active switches to golden-goal mode and stops the
                    // clock.
                    if (OverTimeActive)
                        TransitionTo(GamePhase.OVERTIME);
                    else
                        goto default;
                    break;
                default:
                    Debug.LogWarning("GAME OVER | Overtime : " + m_IsOverTime);
                    // If OverTime, no ENDTIME FeedBack, directly go to Game Over
                    if (m_IsOverTime)
                        LoadGameOver();
                    else
                    {
                        // First change to ENDTIME to play the endTime popup feedback
                        m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                        // After 2 seconds, load game over
                        m_ActionDelayer.DelayAction(2, delegate
                        {
                            LoadGameOver();
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Only TOUCHDOWN, OVERTIME, EXTRATIME and GAME_MODE_BREAK are handled; any other phase
        /// does nothing here.
        /// </summary>
        private void TransitionTo(GamePhase _Phase)
        {
            switch (_Phase)
            {
                case GamePhase.TOUCHDOWN:
                    // In overtime a goal skips the kickoff restart and goes to OvertimeGoal, which
                    // sets TOUCHDOWN itself.
                    if (m_IsOverTime)
                        OvertimeGoal();
                    else
                    {
                        m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);
                        // A regular goal shows TOUCHDOWN for 3 seconds, then resets ball and
                        // players and returns to KICKOFF, which restarts the clock.
                        m_ActionDelayer.DelayAction(3, () => LoadKickOff());
                    }
                    break;
                case GamePhase.OVERTIME:
                    // GameOver can be reached straight from a tick while the phase is still
                    // KICKOFF. The clock is therefore cancelled explicitly before the overtime
                    // flag reverses its direction.
                    CancelInvoke("CountDown");
                    m_IsOverTime = true;
                    m_FsmManager.ChangePhase(GamePhase.OVERTIME);
                    break;
                case GamePhase.EXTRATIME:
                    m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                    m_ActionDelayer.DelayAction(2, () => m_FsmManager.ChangePhase(GamePhase.EXTRATIME));
                    break;
                case GamePhase.GAME_MODE_BREAK:
                    // The game mode is told of the break before the phase changes.
                    m_GameModeManager.GameMode.OnGameBreak();
                    m_FsmManager.ChangePhase(GamePhase.GAME_MODE_BREAK);
                    break;
            }
        }

        public void LoadExtraTime()
        {
            m_IsExtraTime = true;
            m_GameModeManager.GameMode.OnLoadExtraTime();
            // SetTime makes TimeLeft equal its argument, so extra time starts at
            // m_ExtraTimeDuration + 2; a duration of 10, for example, gives 12.
            SetTime(m_ExtraTimeDuration + 2);
            // The clock is cancelled here and restarted by the KICKOFF phase change below.
            CancelInvoke("CountDown");
            m_FsmManager.ChangePhase(GamePhase.KICKOFF);
        }

        public void ReloadTime()
        {
            SetTime(m_GameDuration);
        }

        public void SetTime(int _Time)
        {
            // Stores the elapsed count so that TimeLeft equals _Time, leaves overtime, and resets
            // ball and players.
            m_CountDown = m_GameDuration - _Time;
            m_IsOverTime = false;
            m_Ball.Reset();
            m_PlayerManager.Reset();
        }

        public void LoadKickOff()
        {
            m_Ball.Reset();
            m_PlayerManager.Reset();
            m_FsmManager.ChangePhase(GamePhase.KICKOFF);
        }

        public void LoadGameOver()
        {
            Debug.Log("LOAD GAME OVER | Overtime : " + m_IsOverTime);
            // The ball is released before the final phase change.
            m_Ball.Holder = null;
            // Only a strict lead for team A gives SUCCESS, so a tie ends in FAILURE here.
            GamePhase endGamePhase = m_ScoreTeamA > m_ScoreTeamB ? GamePhase.SUCCESS : GamePhase.FAILURE;
            m_FsmManager.ChangePhase(endGamePhase);
            SingletonMB<RankingManager>.Instance.RefreshXP(endGamePhase);
            // Listeners receive the same final phase used for the FSM and the XP refresh.
            OnGameOver(endGamePhase);
        }

        // AWARD SYSTEM
        public void AddCurrency(int _Value)
        {
            m_UserInfo.Currency += _Value;

            m_CurrencyView.SetCurrency(m_UserInfo.Currency);
        }

        public void ChangeGameTime(int _RealTime)
        {
            // Equal times give a multiplier of 1. New durations only take effect at the next clock
            // start, because the multiplier is computed there.
            ChangeGameTime(_RealTime, _RealTime);
        }


        public void ChangeGameTime(int _RealTime, int _GameTime)
        {
            m_RealDuration = _RealTime;
            m_GameDuration = _GameTime;
        }

        // Used for replay game mode
        public void ResetScore()
        {
            m_ScoreTeamA = 0;
            m_ScoreTeamB = 0;
            // Both the stored scores and the displayed scores are zeroed.
            m_ProgressionView.SetTeamScore(Team.A, 0);
            m_ProgressionView.SetTeamScore(Team.B, 0);
        }

        public void ForceGoldenGoal()
        {
            // Only the flag is set, with no phase change and no clock cancellation, so a running
            // clock starts counting upward.
            m_IsOverTime = true;
        }

        public void GetGameProgress(out int _ScoreA, out int _ScoreB)
        {
            // Delegates to the active game mode, which must be set.
            m_GameModeManager.GameMode.GetGameProgress(out _ScoreA, out _ScoreB);
        }
    }
}
