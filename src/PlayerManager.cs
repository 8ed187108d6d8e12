/*
 * Spawns and sets up both teams of players, keeps them in one shared list, and moves them through
 * the game's phases. Awake caches the manager singletons and hooks game start and phase change.
 * Start then builds teams either randomly or from TeamData, and always creates every player of
 * both teams before any controller is attached. At each kickoff the opponent team may be
 * regenerated for the user's cohort and match count, reusing the players already spawned. The
 * remaining methods apply bulk state, physics, skin and visibility changes across the list.
 */
using RandomizeSuite;
using System.Collections.Generic;
using Dradeno.LevelViews;
using System;
using UnityEngine;

public class PlayerManager : SingletonMB<PlayerManager>
{
    [SerializeField] private BallHUD m_BallHUD;

    [Header("GLOBAL")]
    [SerializeField] private BehaviourCaracsData m_GlobalBehaviourCaracs;
    /// <summary>
    /// The single human player, set by SetHumanPlayer. The success and failure handlers read its
    /// stats, so a human must have been spawned before those phases.
    /// </summary>
    private Player m_User;

    /// <summary>
    /// Player counts for randomly built teams. Each team needs at least this many spawners, and the
    /// name pool must return this many names.
    /// </summary>
    public int m_NbPlayerA = 6;
    public int m_NbPlayerB = 6;

    [Header("PLAYERS")]
    [SerializeField] private GameObject m_PlayerPrefab;
    [SerializeField] private bool m_BossTeamActive;

    [Header("LABELS")]
    [SerializeField] private StringPool m_Names;
    [SerializeField] private Sprite[] m_Flags;

    [SerializeField] private List<Player> m_Players = new List<Player>();
    private FSMManager m_FsmManager;
    private InventoryManager m_InventoryManager;
    private MainCamera m_MainCamera;
    private TeamRandomizer m_TeamRandomizer;
    private TeamSpawnManager m_TeamSpawnManager;
    private Managers.GameManager m_GameManager;

    private UserInfo m_UserInfo;

    /// <summary>
    /// True when NbMatchPlayed is 1, 2 or 3; with a zero-based count that is the second to fourth
    /// match. Example: 0 gives false, 3 gives true, 4 gives false.
    /// </summary>
    private bool IsBetweenGame2And4 { get { 
            
            return ((m_UserInfo.NbMatchPlayed) < 4 &&
                    (m_UserInfo.NbMatchPlayed) > 0) ? true : false; } }

    [Header("TEAM")]
    [SerializeField] private TeamData m_TeamA;
    [SerializeField] private TeamData m_TeamB;
    private TeamGenerator m_TeamGenerator;

    [HideInInspector]
    public TeamColorData m_TeamAMaterial;
    [HideInInspector]
    public TeamColorData m_TeamBMaterial;

    [HideInInspector]
    public int m_TeamASkinIndex;
    [HideInInspector]
    public int m_TeamBSkinIndex;

    [HideInInspector] public string m_TeamBName;
    /// <summary>
    /// Singletons are fetched here so Start and the event handlers can use them. TeamGenerator and
    /// TeamRandomizer must sit on this same GameObject.
    /// </summary>
    private void Awake()
    {
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;
        m_MainCamera = SingletonMB<MainCamera>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_UserInfo = SingletonMB<UserInfo>.Instance;

        m_GameManager.OnGameStart += OnGameStart;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;

        m_TeamGenerator = GetComponent<TeamGenerator>();
        m_TeamRandomizer = GetComponent<TeamRandomizer>();
        m_TeamSpawnManager = SingletonMB<TeamSpawnManager>.Instance;
    }

    /// <summary>
    /// Re-rolls the opponent skin and the banners for each new game, then advances the shared
    /// counters that pace the rewarded video and the rating prompt.
    /// </summary>
    private void OnGameStart()
    {
        SetOpponentsSkin();
        CreateTeamBanners();
        FailureView.AdCapacity = 2;
		// The counter rises on every game start, so a rewarded video is tried on starts 3, 6, 9
		// and so on, and only when one is available. The empty callback ignores the outcome.
		XRHandler.rewardVideoCounter++;
		if (XRHandler.rewardVideoCounter % 3 == 0 && XRHandler.IsRewardedVideoAvailable())
		{
			XRHandler.ShowRewardedVideo(success =>
			{
            });
		}

		// Same pacing with a period of four: starts 4, 8, 12 try the rating prompt.
		XRHandler.rateCounter++;
		if (XRHandler.rateCounter % 4 == 0)
		{
            XRHandler.TryToShowAppRater();
		}    
	}

    #region Premade teams
    /// <summary>
    /// All players of both teams are created before controllers are added, so GetPlayersFrom sees
    /// complete teams.
    /// </summary>
    public void SetupRandomTeams()
    {
        CreateTeam(Team.A, m_NbPlayerA);
        CreateTeam(Team.B, m_NbPlayerB);

        AddControllers(Team.A);
        AddControllers(Team.B);
    }

    Player CreatePlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex, string _Name)
    {
        Player player = SetPlayer(_Team, _PlayerType, _PlayerIndex);
        SetHumanPlayer(player);
        SetLabel(player, _Name);
        return player;
    }

    /// <summary>
    /// randomNames[i] needs the pool to return at least _NbPlayers names, and spawn index i
    /// likewise needs that many spawners.
    /// </summary>
    private void CreateTeam(Team _Team, int _NbPlayers)
    {
        List<string> randomNames = RandomizeStringList.instance.GetRandomStrings(m_Names, _NbPlayers, false);

        for (int i = 0; i < _NbPlayers; i++)
        {
            // Slot 0 decides the special player: the human on team A, the boss or strong AI on
            // team B. All other slots are plain AI.
            PlayerType playerType = DefinePlayerType(i, _Team);
            Player player = CreatePlayer(_Team, playerType, i, randomNames[i]);
            m_Players.Add(player);
        }
    }

    private void AddControllers(Team _Team)
    {
        List<Player> teamPlayers = GetPlayersFrom(_Team);

        for (int i = 0; i < teamPlayers.Count; i++)
        {
            AddController(teamPlayers[i]);
            SetMoveSystem(teamPlayers[i]);
        }
    }

    void SetMoveSystem(Player _Player)
    {
        MoveSystem moveSystem = _Player.transform.GetComponent<MoveSystem>();
        CharacterData data = m_TeamRandomizer.DefineCharacterData(_Player.Team, _Player.PlayerType);

        moveSystem.Initialize(_Player.PlayerType, data);
    }

    /// <summary>
    /// Only the human gets a PlayerController. Boss, StrongIA and IA all get an IAController built
    /// from the shared global traits and a behaviour drawn per team.
    /// </summary>
    void AddController(Player _Player)
    {
        if (_Player.PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(PlayerController));

        else
        {
            IAController iaController = (IAController)_Player.gameObject.AddComponent(typeof(IAController));
            iaController.Initialize(m_GlobalBehaviourCaracs, m_TeamRandomizer.DefineIABehaviour(_Player.Team));
        }
    }
    #endregion

    #region Custom teams
    public void SetupPremadeTeams(TeamData _TeamA, TeamData _TeamB)
    {
        CreateTeam(Team.A, _TeamA);
        CreateTeam(Team.B, _TeamB);

        AddControllers(Team.A, _TeamA);
        AddControllers(Team.B, _TeamB);
    }

    /// <summary>
    /// Team size comes from the TeamData, not from m_NbPlayerA or m_NbPlayerB.
    /// </summary>
    private void CreateTeam(Team _Team, TeamData _TeamData)
    {
        int nbPlayers = _TeamData.Players.Length;

        for (int i = 0; i < nbPlayers; i++)
        {
            PlayerType playerType = DefinePlayerType(i, _Team);
            Player player = CreatePlayer(_Team, playerType, i, _TeamData.Players[i]);
            m_Players.Add(player);
        }
    }

    /// <summary>
    /// Pairs the i-th player of the team with TeamData.Players[i]. This holds only while m_Players
    /// lists that team in creation order and contains one set of players per team.
    /// </summary>
    private void AddControllers(Team _Team, TeamData _TeamData)
    {
        List<Player> teamPlayers = GetPlayersFrom(_Team);

        for (int i = 0; i < teamPlayers.Count; i++)
        {
            AddController(teamPlayers[i], _TeamData.Players[i]);
            SetMoveSystem(teamPlayers[i], _TeamData.Players[i]);
        }
    }

    Player CreatePlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex, PlayerData _PlayerData)
    {
        Player player = SetPlayer(_Team, _PlayerType, _PlayerIndex);
        SetHumanPlayer(player);
        SetLabel(player, _PlayerData.m_PlayerName);
        return player;
    }

    /// <summary>
    /// Reconfigures players that are already spawned instead of adding components. It expects each
    /// non-human player to already carry the IAController added at setup, and the TeamData to have
    /// at least as many entries as the team.
    /// </summary>
    private void SetTeamControllers(Team _Team, TeamData _TeamData)
    {
        List<Player> teamPlayers = GetPlayersFrom(_Team);

        for (int i = 0; i < teamPlayers.Count; i++)
        {
            SetController(teamPlayers[i], _TeamData.Players[i]);
            SetMoveSystem(teamPlayers[i], _TeamData.Players[i]);
            SetLabel(teamPlayers[i], _TeamData.Players[i].m_PlayerName);
        }
    }

    /// <summary>
    /// Humans are left untouched; for other players the existing IAController is re-initialised
    /// with the player data's traits and behaviour.
    /// </summary>
    void SetController(Player _Player, PlayerData _PlayerData)
    {
        if (_Player.PlayerType != PlayerType.Human)
        {
            IAController iaController = _Player.GetComponent<IAController>();
            iaController.Initialize(_PlayerData.m_BehaviourCaracs, _PlayerData.m_Behaviour);
        }
    }

    void SetMoveSystem(Player _Player, PlayerData _PlayerData)
    {
        MoveSystem moveSystem = _Player.transform.GetComponent<MoveSystem>();
        CharacterData data = _PlayerData.m_MoveCaracs;

        moveSystem.Initialize(_Player.PlayerType, data);
    }

    void AddController(Player _Player, PlayerData _PlayerData)
    {
        if (_Player.PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(PlayerController));
        else
        {
            IAController iaController = (IAController)_Player.gameObject.AddComponent(typeof(IAController));
            iaController.Initialize(_PlayerData.m_BehaviourCaracs, _PlayerData.m_Behaviour);
        }
    }
    #endregion

    private void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Success and failure show the human's recorded stats and hide every player. Kickoff may
    /// rebuild the opponent team and refreshes label visibility from the debug options.
    /// </summary>
    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.SUCCESS)
        {
            SingletonMB<SuccessView>.Instance.m_StatsDisplayer.DisplayStats(m_User.m_StatsRecorder.m_Stats);
            HidePlayers();
        }
        if (_Gamephase == GamePhase.FAILURE)
        {
            SingletonMB<FailureView>.Instance.m_StatsDisplayer.DisplayStats(m_User.m_StatsRecorder.m_Stats);
            HidePlayers();
        }
        if (_Gamephase == GamePhase.KICKOFF)
        {
            DefineOpponentTeamType();

            DisplayNames(SROptions.Current.DisplayNames);

        }
        // Collision is off only during the touchdown phase and is switched back on by any other
        // phase change.
        if (_Gamephase == GamePhase.TOUCHDOWN)
            AllowPlayersCollision(false);
        else
            AllowPlayersCollision(true);
    }

    /// <summary>
    /// Regenerates team B through TeamGenerator and applies it to the existing players, or leaves
    /// team B as it is. The easy cohort always asks for the flagged team. Otherwise, matches with
    /// NbMatchPlayed 1 to 3 and the ControlV4 cohort keep the current team.
    /// </summary>
    public void DefineOpponentTeamType()
    {
        Debug.Log("Nb game played : " + m_UserInfo.NbMatchPlayed);

        // FOR SMART IA Around Table only
        if (DradenoSauce.GetPlayerCohort() == "With_AB4_AdaptedDifficulty_Easy")
        {
            Debug.Log("SMART IA EASY");
            m_TeamB = m_TeamGenerator.DefineTeam(true);
            SetTeamControllers(Team.B, m_TeamB);

        }

        // KEEP FOR CONTROL V4 value
        else if (IsBetweenGame2And4 ||
                 DradenoSauce.GetPlayerCohort() == "With_AB16_ControlV4")
        {
            Debug.Log("CONTROL V4 / Control V5 games 2 to 4");
            return;
        }
        // FOR CONTROL V5 
        else
        {
            Debug.Log("CONTROL V5");

            // Reached for NbMatchPlayed 0 or for 4 and above. A count of 0 passes true to
            // DefineTeam; a count such as 4 or 7 passes false.
            int gameNumber = m_UserInfo.NbMatchPlayed;
            switch (gameNumber)
            {
                case 0:
                    m_TeamB = m_TeamGenerator.DefineTeam(true);
                    SetTeamControllers(Team.B, m_TeamB);
                    break;

                default:
                    m_TeamB = m_TeamGenerator.DefineTeam(false);
                    SetTeamControllers(Team.B, m_TeamB);
                    break;
            }
        }
    }

    #region Main
    /// <summary>
    /// Skins are refreshed first because SetPlayer reads m_TeamAMaterial and m_TeamBMaterial while
    /// spawning.
    /// </summary>
    public void Initialize()
    {
        RefreshTeamSkin();

        // The ControlV4 cohort gets random teams sized by m_NbPlayerA and m_NbPlayerB. Every other
        // cohort spawns from the serialized TeamData.
        if (DradenoSauce.GetPlayerCohort() == "With_AB16_ControlV4")
            SetupRandomTeams();
        else
            SetupPremadeTeams(m_TeamA, m_TeamB);

        CreateTeamBanners();
        DisplayNames(SROptions.Current.DisplayNames);
    }
    public void SetOpponentsSkin()
    {
        RefreshTeamSkin();

        // The skin is switched before the colour is applied, because each player's skin controller
        // sends the material to whichever skin is current.
        SetCharactersSkin(Team.B, m_TeamBSkinIndex);
        SetCharactersColor(Team.B, m_TeamBMaterial.m_TeamMat);
    }

    private void RefreshTeamSkin()
    {
        m_TeamAMaterial = m_InventoryManager.GetPlayerTeamColor();
        m_TeamASkinIndex = m_InventoryManager.GetPlayerSkin().m_SkinID;

        m_TeamBMaterial = m_InventoryManager.GetOpponentTeamColor();
        // The opponent skin is drawn at random on every call, so each game start can give team B a
        // new look. Team A follows the inventory's player skin and colour.
        m_TeamBSkinIndex = m_InventoryManager.GetRandomTeamSkin().m_SkinID;
    }

    private void CreateTeamBanners()
    {
        // Team B's rank is derived from the user's rank, which is computed from XP. Its name is
        // drawn from the same pool as the player labels and kept in m_TeamBName.
        RankingInfo info = SingletonMB<RankingManager>.Instance.Rank(SingletonMB<RankingManager>.Instance.XP);
        SingletonMB<ProgressionView>.Instance.DisplayBanner(Team.A, info.SpriteRank, SingletonMB<UserInfo>.Instance.Name);

        int rankTeamB = SingletonMB<RankingManager>.Instance.DefineRankTeamB(info.Rank);
        Sprite teamBSprite = SingletonMB<RankingManager>.Instance.DefineRankSprite(rankTeamB);
        m_TeamBName = RandomizeStringList.instance.GetRandomString(m_Names);
        SingletonMB<ProgressionView>.Instance.DisplayBanner(Team.B, teamBSprite, m_TeamBName);
    }
    #endregion

    #region Player Definition
    /// <summary>
    /// Ignores non-human players. The stats recorder is added before it is looked up;
    /// GetComponentInChildren also searches the player's own GameObject, so it finds the component
    /// just added.
    /// </summary>
    private void SetHumanPlayer(Player _User)
    {
        if (_User.PlayerType != PlayerType.Human)
            return;

        m_User = _User;
        m_BallHUD.m_Player = _User;
        m_MainCamera.m_Player = _User;

        AddStatsRecorder(_User, _User.PlayerType);
        _User.m_StatsRecorder = _User.GetComponentInChildren<StatsRecorder>();
    }

    /// <summary>
    /// Example: index 0 on team A gives Human. Index 0 on team B gives Boss when m_BossTeamActive
    /// is set and StrongIA otherwise. Any index above 0 gives IA.
    /// </summary>
    PlayerType DefinePlayerType(int _Index, Team _Team)
    {
        if (_Index != 0)
            return PlayerType.IA;
        else if (_Team == Team.A)
            return PlayerType.Human;

        return (m_BossTeamActive) ? PlayerType.Boss : PlayerType.StrongIA;
    }

    private Player SetPlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex)
    {
        // The spawner at _PlayerIndex supplies both the start position and the transform kept for
        // later respawns.
        Spawner[] spawns = m_TeamSpawnManager.Spawns(_Team);

        GameObject playerGo = Instantiate(m_PlayerPrefab, spawns[_PlayerIndex].transform.position, Quaternion.identity);
        Player player = playerGo.GetComponent<Player>();
        player.Team = _Team;
        player.PlayerType = _PlayerType;

        player.SkinController.Material = (_Team == Team.A) ? m_TeamAMaterial.m_TeamMat : m_TeamBMaterial.m_TeamMat;
        player.m_SpawnPosition = spawns[_PlayerIndex].transform;
        return player;
    }

    private void SetLabel(Player _Player, string _Name)
    {
        // Random.Range with ints excludes the upper bound, so any flag index from 0 to Length - 1
        // can be picked, and m_Flags must not be empty. The GameObject name becomes, for example,
        // "A | name".
        _Player.m_Label.SetLabel(m_Flags[UnityEngine.Random.Range(0, m_Flags.Length)], _Name);
        _Player.gameObject.name = _Player.Team + " | " + _Name;
    }

    private void AddStatsRecorder(Player _Player, PlayerType _PlayerType)
    {
        if (_PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(StatsRecorder));
    }

    /// <summary>
    /// Returns a new filtered list, in the order players were added to m_Players.
    /// </summary>
    public List<Player> GetPlayersFrom(Team _Team)
    {
        return m_Players.FindAll(c => c.Team == _Team);
    }

    #endregion

    /// <summary>
    /// Every player is put in the bumped state, respawned and has its move system reset, in that
    /// order.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].State = MoveState.Bumped;
            m_Players[i].Respawn();
            m_Players[i].m_MoveSystem.Reset();
        }
    }

    public void AllowPlayersCollision(bool _IsAllowed)
    {
        for (int i = 0; i < m_Players.Count; i++)
            m_Players[i].m_MoveSystem.m_PhysicBody.CollisionActive = _IsAllowed;
    }

    /// <summary>
    /// Sets every player running and re-enables physics-driven movement.
    /// </summary>
    public void AllowPlayersMovement()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].State = MoveState.Run;
            m_Players[i].m_MoveSystem.m_PhysicBody.MovementActive = true;
        }
    }

    public void DisplayNames(bool _IsActive)
    {
        for (int i = 0; i < m_Players.Count; i++)
            m_Players[i].m_Label.gameObject.SetActive(_IsActive);
    }

    public void ScaleCharacters(float _Size)
    {
        for (int i = 0; i < m_Players.Count; i++)
            m_Players[i].transform.localScale = Vector3.one * _Size;
    }

    public void SetCharactersColor(Team _Team, Material _Material)
    {
        List<Player> players = GetPlayersFrom(_Team);

        foreach (var item in players)
            item.SkinController.Material = _Material;
    }

    public void SetCharactersSkin(Team _Team, int _SkinIndex)
    {
        List<Player> players = GetPlayersFrom(_Team);

        foreach (var item in players)
            item.SkinController.ActiveSkin(_SkinIndex);
    }

    /// <summary>
    /// Returns the live list itself, so callers that add or remove entries change the manager's
    /// roster.
    /// </summary>
    public List<Player> GetPlayers()
    {
        return m_Players;
    }

    public void HidePlayers()
    {
        for (int i = 0; i < m_Players.Count; i++)
            m_Players[i].gameObject.SetActive(false);
    }

    /// <summary>
    /// Pushes each given player straight away from the target, using Flat() of both positions.
    /// Example: a player at (3,0,4) with the target at the origin gets direction (0.6,0,0.8) and
    /// BumpSpeed _Strength. A player exactly on the target gets a zero direction, because
    /// normalizing a zero vector yields zero.
    /// </summary>
    public void BumpPlayersAwayFromTarget(List<Player> _Players, Transform _Target, float _Strength)
    {
        for (int i = 0; i < _Players.Count; i++)
        {
            Vector3 forceDirection = (_Players[i].transform.position.Flat() - _Target.position.Flat()).normalized;
            _Players[i].m_MoveSystem.m_PhysicBody.BumpDirection = forceDirection;
            _Players[i].m_MoveSystem.m_PhysicBody.BumpSpeed = _Strength;
            _Players[i].State = MoveState.Bumped;
        }
    }
}
