/*
 * Gathers match statistics for the player-controlled player and for teams A and B, driven by game
 * phase changes. Entering GAME resets the three counters, stores the player list and subscribes to
 * each player's intercept and bump events. SUCCESS or FAILURE unsubscribes those events and
 * computes possession percentages into the counters. While a match runs, Update adds possession
 * time every frame, and ball events count touchdowns and lost balls.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GATracker : SingletonMB<GATracker> {

    private Managers.GameManager m_GameManager;
    private PlayerManager m_PlayerManager;
    private Ball m_Ball;
    private InventoryManager m_Inventory;

    [SerializeField]
    private float m_BallOnCenter;
    [SerializeField]
    private TrackedFootballEntity m_PlayerTracking;
    [SerializeField]
    private TrackedFootballEntity m_TeamATracking;
    [SerializeField]
    private TrackedFootballEntity m_TeamBTracking;

    private System.Collections.Generic.List<Player> m_TrackedPlayers;

    private bool m_Playing;

    private void Awake() {
        m_Inventory = InventoryManager.Instance;
        m_GameManager = Managers.GameManager.Instance;
        m_PlayerManager = PlayerManager.Instance;
        m_Ball = Ball.Instance;
        m_Playing = false;
        // These subscriptions last for the object's lifetime, while per-player events are attached
        // and detached on each match in TrackPlayers and UntrackPlayers.
        FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
        m_Ball.OnTouchDown += OnTouchDown;
        m_Ball.OnBallHolderChange += OnBallHolderChange;

    }

    private void OnGamePhaseChanged(GamePhase _GamePhase) {
        switch(_GamePhase) {
            case GamePhase.GAME:
                // The counters must be replaced before players are tracked, so totals from the
                // previous match are dropped. OVERTIME changes nothing, and tracking keeps
                // running.
                InitTrackingData();
                // UntrackPlayers later detaches from the players in this stored list.
                m_TrackedPlayers = m_PlayerManager.GetPlayers();
                TrackPlayers();
                break;
            case GamePhase.SUCCESS:
                UntrackPlayers();
                SendMatchStatistics();
                break;
            case GamePhase.FAILURE:
                UntrackPlayers();
                SendMatchStatistics();
                break;
            case GamePhase.OVERTIME:
                break;
        }
    }

    
    private void TrackPlayers() {
        m_Playing = true;
        for(int i = 0; i < m_TrackedPlayers.Count; i++) {
            m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall += OnInterceptBall;
            m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy += OnBumpEnemy;
        }
    }

    private void UntrackPlayers() {
        m_Playing = false;
        for(int i = 0; i < m_TrackedPlayers.Count; i++) {
            m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall -= OnInterceptBall;
            m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy -= OnBumpEnemy;
        }
    }

    private void Update() {
        if(m_Playing) {
            // Time goes to the holder's team, and also to the player entity when the holder is
            // human-controlled. With no holder it goes to m_BallOnCenter, which InitTrackingData
            // does not reset.
            if(m_Ball.Holder != null) {
                GetTeam(m_Ball.Holder.Team).m_BallPossessionTime += Time.deltaTime;
                if(m_Ball.Holder.PlayerType == PlayerType.PLAYER)
                    m_PlayerTracking.m_BallPossessionTime += Time.deltaTime;
            } else {
                m_BallOnCenter += Time.deltaTime;
            }
        }
    }

    private void OnBumpEnemy(Player _Player) {
        GetTeam(_Player.Team).m_Bumps++;
        if(_Player.PlayerType == PlayerType.PLAYER)
            m_PlayerTracking.m_Bumps++;
    }

    private void OnInterceptBall(Player _Player) {
        GetTeam(_Player.Team).m_Interceptions++;
        if(_Player.PlayerType == PlayerType.PLAYER)
            m_PlayerTracking.m_Interceptions++;
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition) {
        // A change with a previous holder counts as a lost ball for that holder's team, whichever
        // team the new holder is on.
        if(_LastHolder != null) {
            GetTeam(_LastHolder.Team).m_LostBalls++;
            if(_LastHolder.PlayerType == PlayerType.PLAYER)
                m_PlayerTracking.m_LostBalls++;
        }
    }

    private void OnTouchDown(Team _Team, Player _Player) {
        GetTeam(_Team).m_Touchdowns++;
        // _Player may be null, and the team touchdown is still counted in that case.
        if(_Player != null && _Player.PlayerType == PlayerType.PLAYER) {
            m_PlayerTracking.m_Touchdowns++;
        }
    }

    private void InitTrackingData() {
        m_PlayerTracking = new TrackedFootballEntity();
        m_TeamATracking = new TrackedFootballEntity();
        m_TeamBTracking = new TrackedFootballEntity();
    }

    private void SendMatchStatistics() {
        // The total covers only time when a team held the ball. For example, A at 30s and B at 10s
        // give a total of 40, so A is 75% and B is 25%, and a player who held the ball for 12s
        // gets 30%.
        float _PossessionTime = m_TeamATracking.m_BallPossessionTime + m_TeamBTracking.m_BallPossessionTime;
        SendTrackedStatistics(ref m_PlayerTracking, "player", _PossessionTime);
        SendTrackedStatistics(ref m_TeamATracking, "teamA", _PossessionTime);
        SendTrackedStatistics(ref m_TeamBTracking, "teamB", _PossessionTime);
    }

    private void SendTrackedStatistics(ref TrackedFootballEntity _Entity, string _Name, float _PossessionTime) {
        // When neither team held the ball, the total is 0 and the float division yields NaN
        // instead of throwing.
        _Entity.m_BallPossessionPercent = ((_Entity.m_BallPossessionTime / _PossessionTime) * 100f);
    }


    /// <summary>
    /// Any team other than A maps to the team B counters.
    /// </summary>
    private TrackedFootballEntity GetTeam(Team _Team) { return _Team == Team.A ? m_TeamATracking : m_TeamBTracking; }
}
