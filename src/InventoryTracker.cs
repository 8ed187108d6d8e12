/*
 * Turns game events into unlock progress for the inventory's locked items. StartTracking must run
 * first: it loads the stored last-login date, fetches the managers and subscribes to phase, rank,
 * ball and currency events. Entering GAME subscribes to each player's interception and tackle
 * events. SUCCESS or FAILURE unsubscribes them, clears one-game progress and checks for a new
 * calendar day. Counters such as wins and touchdowns add to progress, while currency and rank
 * overwrite it; only locked items with the matching method are touched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryTracker {

    private InventoryManager  m_Inventory;
    private PlayerManager     m_PlayerManager;
    private Ball              m_Ball;
    private Managers.GameManager     m_GameManager;

    private List<Player> m_TrackedPlayers;

    private bool  m_Playing;
    private float m_PossessionTime;
    private float m_PickUpBallAt;
    /// <summary>
    /// The last-login date is stored as text in the long date pattern, which keeps the day but
    /// drops the time of day.
    /// </summary>
    private PersistentVariable<string> m_LastLoginPersistentDate;
    private DateTime m_LastLogin;

    private DateTime LastLogin {
        get { return m_LastLogin; }
        set {
            m_LastLogin = value;
            m_LastLoginPersistentDate.Value = m_LastLogin.ToString("D");
        }
    }

    public void StartTracking() {
        // With nothing stored, the minimum date is used, so the first CheckDays counts a play day.
        m_LastLoginPersistentDate = new PersistentVariable<string>("LastLogin", DateTime.MinValue.ToString("D"));
        m_LastLogin = DateTime.Parse(m_LastLoginPersistentDate.Value);

        m_Inventory     = SingletonMB<InventoryManager>.Instance;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
        m_GameManager   = SingletonMB<Managers.GameManager>.Instance;
        m_Ball          = SingletonMB<Ball>.Instance;
        m_Playing       = false;

        SingletonMB<FSMManager>   .Instance.onGamePhaseChanged += OnGamePhaseChanged;
        SingletonMB<RankingManager>.Instance.OnRankUp += OnRankUp;
        m_Ball.OnTouchDown                                    += OnTouchDown;
        m_Ball.OnBallHolderChange                             += OnBallHolderChange;
        SingletonMB<UserInfo>     .Instance.OnCurrencyChange  += OnCurrencyChangeEvent;

        // Seeds currency-based items with the current balance, since later updates come only from
        // currency-change events.
        SetUnlockProgression(SingletonMB<UserInfo>.Instance.Currency, UnlockableData.EUnlockingMethod.CURRENCY);
    }

    public void CheckDays() {
        // Only a later calendar day counts; a stored date after today adds nothing and keeps the
        // stored date.
        if (m_LastLogin.Date < DateTime.Now.Date) {
            IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.PLAY_DAYS);
            LastLogin = DateTime.Now;
        }
    }

    void OnRankUp(int _NewRank) {
        SetUnlockProgression(_NewRank, UnlockableData.EUnlockingMethod.REACH_RANK);
    }

    public void StartGameTracking() {
        m_PossessionTime = 0f;
        // The list captured here is the one UntrackPlayers later walks, so handlers are removed
        // from the same players they were added to.
        m_TrackedPlayers = m_PlayerManager.GetPlayers();
        TrackPlayers();
    }

    public void EndGameTracking(){
        // This runs before one-game progress is cleared; on SUCCESS the win is added before this
        // call.
        IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.PLAYED_GAMES);
        UntrackPlayers();
        m_PossessionTime = 0f;
        ResetUnlockProgression(UnlockableData.EUnlockingTimeframe.ONE_GAME);
    }

    public void EndOneDayTracking() {
        m_PossessionTime = 0f;
        ResetUnlockProgression(UnlockableData.EUnlockingTimeframe.ONE_DAY);
    }

    public void CheckForDayChange()
    {
        // Compares calendar dates; the new day is then counted and kept as the last login, so later
        // games on that day do not reset daily progress again.
        if (m_LastLogin.Date != DateTime.Now.Date) {
            // Any mismatch clears one-day progress. This includes a stored date later than today,
            // which CheckDays then leaves unchanged.
            EndOneDayTracking();
            CheckDays();
        }
    }

    void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        switch (_GamePhase) {
            case GamePhase.GAME:
                StartGameTracking();
                break;
            case GamePhase.SUCCESS:
                IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.WIN);
                EndGameTracking();
                CheckForDayChange();
                break;
            case GamePhase.FAILURE:
                EndGameTracking();
                CheckForDayChange();
                break;
        }
    }

    private void TrackPlayers() {
        m_Playing = true;

        for (int i = 0; i < m_TrackedPlayers.Count; ++i) {
            m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall += OnInterceptBall;
            m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy     += OnBumpEnemy;
        }
    }

    private void UntrackPlayers() {
        m_Playing = false;

        for (int i = 0; i < m_TrackedPlayers.Count; ++i) {
            m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall -= OnInterceptBall;
            m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy     -= OnBumpEnemy;

        }
    }

    void OnBumpEnemy(Player _Player) {
        if (_Player != null) {
            if (_Player.PlayerType == PlayerType.PLAYER) {
                IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.TACKLE);
            }
        }
    }

    void OnInterceptBall(Player _Player) {
        if (_Player != null) {
            if (_Player.PlayerType == PlayerType.PLAYER) {
                IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.INTERCEPTION);
            }
        }
    }

    void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition) {
        // A possession ends only when a player-controlled last holder has a recorded start time.
        // The branches are exclusive, so a change that ends one possession does not start the next
        // in the same call. Example: picked up at 20 yards at 12.0 s and lost at 35 yards at 15.5
        // s adds 3.5 possession and 15 distance.
        if (_LastHolder != null && _LastHolder.PlayerType == PlayerType.PLAYER && (m_PossessionTime - Mathf.Epsilon) > 0) {
            IncreaseUnlockProgression(Time.time - m_PossessionTime, UnlockableData.EUnlockingMethod.BALL_POSSESSION);
            // Distance is clamped to 0 to 100, so a backward carry adds nothing.
            IncreaseUnlockProgression(Mathf.Clamp(_YardPosition - m_PickUpBallAt, 0, 100), UnlockableData.EUnlockingMethod.DISTANCE);
            m_PossessionTime = 0f;
            m_PickUpBallAt = 0f;
        }
        else {
            if (_Holder != null) {
                if (_Holder.PlayerType == PlayerType.PLAYER) {
                    m_PossessionTime = Time.time;
                    m_PickUpBallAt = _YardPosition;
                }
            }
        }
    }

    void OnTouchDown(Team _Team, Player _Player) {
        if (_Player != null) {
            if (_Player.PlayerType == PlayerType.PLAYER) {
                IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.SCORE_TOUCHDOWN);
                if (m_GameManager.IsGoldenGoal()) {
                    IncreaseUnlockProgression(1, UnlockableData.EUnlockingMethod.SCORE_OVERTIME_TOUCHDOWN);
                }
            }
        }
    }

    /// <summary>
    /// Adds _Value to every locked item with this method; unlocked items keep their progress.
    /// </summary>
    void IncreaseUnlockProgression(float _Value, UnlockableData.EUnlockingMethod _Method) {
		
        for (int i = 0; i < m_Inventory.Items.Count; ++i) {
            if(!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingMethod == _Method) {
				m_Inventory.Items[i].Progress += _Value;
            }
        }
    }

    /// <summary>
    /// Overwrites rather than adds, for values that are totals such as the currency balance or the
    /// new rank.
    /// </summary>
    void SetUnlockProgression(float _Value, UnlockableData.EUnlockingMethod _Method) {

        for (int i = 0; i < m_Inventory.Items.Count; ++i) {
            if (!m_Inventory.Items[i].Unlocked
                && m_Inventory.Items[i].m_UnlockingMethod == _Method) {
                m_Inventory.Items[i].Progress = _Value;
            }
        }
    }

    /// <summary>
    /// Clears progress of the locked items in the timeframe; items already unlocked stay unlocked.
    /// </summary>
    void ResetUnlockProgression(UnlockableData.EUnlockingTimeframe _Timeframe) {

        for (int i = 0; i < m_Inventory.Items.Count; ++i) {
            if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingTimeframe == _Timeframe) {
                m_Inventory.Items[i].Progress = 0.0f;
                m_Inventory.Items[i].Unlocked = false;
            }
        }
    }

    void OnCurrencyChangeEvent(int _Value) {
        SetUnlockProgression(_Value, UnlockableData.EUnlockingMethod.CURRENCY);
    }
}
