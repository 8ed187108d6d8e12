using System;
using System.Collections.Generic;
using System.Linq;
using Dradeno.LevelViews;
using Dradeno.Sauce.Components;
using Managers;
using RandomizeSuite;
using UnityEngine;
using UnityEngine.UI;
using static Play.SceneKit;

namespace Play
{
    /// <summary>
    /// The "Game" scene as the engine would load it: managers, pitch, ball, camera rig, every view,
    /// and the player prefab.
    /// </summary>
    public static class GameScene
    {
        public const string c_Name = "Game";

        /// <summary> The scene's game mode setting, from the command line. </summary>
        public static EGameMode Mode = EGameMode.TIME_BREAK;
        public static int ModeValue = 1;

        public static void Register()
        {
            Engine.RegisterScene(c_Name, Build);
            Engine.RegisterScene("BallDemo", DemoScenes.BuildBallDemo);
            Engine.RegisterScene("HapticDemo", DemoScenes.BuildHapticDemo);
            Engine.RegisterScene(DemoScenes.c_InputDemo, DemoScenes.BuildInputDemo);
        }

        static void Build()
        {
            Transform l_Managers = Go("Managers").transform;
            FSMManager l_Fsm = l_Managers.gameObject.Add<FSMManager>();
            l_Fsm.onGamePhaseChanged += _Phase => Engine.Log("== phase " + _Phase);
            l_Managers.gameObject.Add<GameManager>().Set("m_ExtraTimeDuration", 20).Set("m_OverTimeActive", true).Set("m_ExtraTimeActive", true);
            l_Managers.gameObject.Add<GameModeManager>().Set("m_ModeType", Mode).Set("m_ModeValue", ModeValue);
            l_Managers.gameObject.Add<UserInfo>();
            l_Managers.gameObject.Add<InventoryManager>();
            l_Managers.gameObject.Add<RankingManager>().Set("m_RankData", Asset<RankData>("Data/RankData"));
            l_Managers.gameObject.Add<ActionDelayManager>();
            l_Managers.gameObject.Add<MapManager>();
            l_Managers.gameObject.Add<TrackingManager>();
            l_Managers.gameObject.Add<GATracker>();
            l_Managers.gameObject.Add<AdsManager>();
            Go("IAPManager").AddComponent(typeof(PurchaseButton).Assembly.GetType("Dradeno.IAPManager"));
            Go("RemoteManager").Add<RemoteManager>();
            Go("RandomizeStringList").Add<RandomizeStringList>();
            ParticleSystem l_ShockWave = Child<ParticleSystem>("ShockWave", l_Managers);
            l_Managers.gameObject.Add<FXManager>().Set("m_ShockWave", l_ShockWave);

            BuildPitch();
            BallHUD l_BallHUD = BuildBall();
            BuildCamera();
            BuildPlayers(l_BallHUD);
            BuildCelebrations();
            BuildDecor();

            Transform l_Canvas = Panel("Canvas", null).transform;
            Go("UIEvents").Add<UIEvents>();
            GameObject l_Debug = Go("Debug");
            l_Debug.Add<Player_Views>();
            l_Debug.Add<Player_ScreenShaker>();
            HandsLoop l_Hands = Panel("HandsLoop", l_Canvas).Add<HandsLoop>();
            l_Hands.Set("m_Animator", l_Hands.gameObject.Add<Animator>());

            Views.Build(l_Canvas);
        }

        static void BuildPitch()
        {
            Transform l_Pitches = Go("Pitches").transform;
            List<Pitch> l_PitchList = new List<Pitch>();
            foreach (string l_Name in new[] { "Stadium", "Beach", "Snow" })
            {
                Pitch l_Pitch = Go(l_Name, l_Pitches).Add<Pitch>();
                l_Pitch.Set("m_TouchdownAreaTeamA", Child<MeshRenderer>("EndZoneA", l_Pitch.transform, new Vector3(0, 0, -600)));
                l_Pitch.Set("m_TouchdownAreaTeamB", Child<MeshRenderer>("EndZoneB", l_Pitch.transform, new Vector3(0, 0, 600)));
                l_PitchList.Add(l_Pitch);
            }
            l_Pitches.gameObject.Add<PitchManager>().Set("m_Pitches", l_PitchList.ToArray());

            GameObject l_Limit = Go("PitchLimit");
            l_Limit.Add<Rigidbody>().isKinematic = true;
            for (int i = 0; i < 5; i++)
                Child<BoxCollider>("Wall" + i, l_Limit.transform).isTrigger = true;
            l_Limit.Add<PitchLimit>();

            foreach (Team l_Team in new[] { Team.A, Team.B })
            {
                TouchDownArea l_Area = Go("TouchDownArea" + l_Team, null, new Vector3(0, 0, l_Team == Team.A ? -600 : 600)).Add<TouchDownArea>();
                l_Area.m_Team = l_Team;
                BoxCollider l_Zone = l_Area.gameObject.Add<BoxCollider>();
                l_Zone.isTrigger = true;
                l_Zone.size = new Vector3(622, 20, 100);
            }

            BoxCollider l_Ground = Go("Ground").Add<BoxCollider>();
            l_Ground.center = new Vector3(0, -0.5f, 0);
            l_Ground.size = new Vector3(2000, 1, 3000);
        }

        static BallHUD BuildBall()
        {
            GameObject l_Ball = Go("Ball", null, new Vector3(0, 5, 0));
            l_Ball.Add<SphereCollider>().radius = 2f;
            l_Ball.Add<Rigidbody>();
            l_Ball.Add<Ball>().Set("m_PitchSizeX", 311f).Set("m_PitchSizeZ", 650f).Set("m_TouchDownPositionZ", 550f);
            for (int i = 0; i < 3; i++)
            {
                BallSkin l_Skin = Go("BallSkin" + i, l_Ball.transform).Add<BallSkin>();
                l_Skin.m_SkinID = i;
                Child<TrailRenderer>("Trail", l_Skin.transform);
            }

            BallHUD l_HUD = Go("BallHUD").Add<BallHUD>();
            Transform l_Sign = Go("GroundSign", l_HUD.transform).transform;
            l_Sign.gameObject.Add<MeshRenderer>();
            l_HUD.Set("m_GroundSignTransform", l_Sign).Set("m_HUDSignVisual", Img("EdgeIcon", l_HUD.transform))
                 .Set("m_NeutralColor", Color.white).Set("m_TeamAColor", Color.blue).Set("m_TeamBColor", Color.red);
            return l_HUD;
        }

        static void BuildCamera()
        {
            GameObject l_Holder = Go("CameraHolder");
            GameObject l_Shake = Go("Shake", l_Holder.transform);
            l_Shake.Add<CameraShake>();
            l_Shake.Add<ScreenShaker>();
            Camera l_Camera = Child<Camera>("MainCamera", l_Shake.transform);
            l_Camera.tag = "MainCamera";
            GameObject l_RankUp = Go("FxRankUp", l_Camera.transform);
            l_RankUp.Add<ParticleSystem>();
            l_RankUp.Add<ParticuleSystemController>();
            l_Holder.Add<MainCamera>().Set("m_CameraSettings", new[] { Asset<CameraData>("Data/Camera") }).Set("m_TouchdownRotationSpeed", 30f);
        }

        static void BuildPlayers(BallHUD _BallHUD)
        {
            GameObject l_Spawns = Go("TeamSpawns");
            GameObject l_SpawnsA = Go("TeamA", l_Spawns.transform), l_SpawnsB = Go("TeamB", l_Spawns.transform);
            Vector3[] l_Places = { new Vector3(0, 0, 60), new Vector3(-100, 0, 120), new Vector3(100, 0, 120), new Vector3(-200, 0, 220), new Vector3(200, 0, 220), new Vector3(0, 0, 320) };
            for (int i = 0; i < 6; i++)
            {
                Go("SpawnA" + i, l_SpawnsA.transform, -l_Places[i]).Add<Spawner>();
                Go("SpawnB" + i, l_SpawnsB.transform, l_Places[i]).Add<Spawner>();
            }
            l_Spawns.Add<TeamSpawnManager>().Set("m_TeamASpawners", l_SpawnsA).Set("m_TeamBSpawners", l_SpawnsB);

            GameObject l_Manager = Go("PlayerManager");
            l_Manager.Add<PlayerManager>()
                .Set("m_BallHUD", _BallHUD)
                .Set("m_GlobalBehaviourCaracs", Asset<BehaviourCaracsData>("Data/BehaviourCaracs"))
                .Set("m_PlayerPrefab", PlayerPrefab.Build())
                .Set("m_Names", Asset<StringPool>("Data/Names"))
                .Set("m_Flags", new[] { Art("Flags/Blue"), Art("Flags/Red"), Art("Flags/Star") })
                .Set("m_TeamA", Asset<TeamData>("Data/Teams/TeamA"))
                .Set("m_TeamB", Asset<TeamData>("Data/Teams/TeamB"));
            l_Manager.Add<TeamGenerator>()
                .Set("m_OpponentTeamsEasy", new[] { Asset<TeamData>("Data/Teams/Easy1"), Asset<TeamData>("Data/Teams/Easy2") })
                .Set("m_OpponentTeamsHard", new[] { Asset<TeamData>("Data/Teams/Hard1"), Asset<TeamData>("Data/Teams/Hard2") });
            l_Manager.Add<TeamRandomizer>()
                .Set("m_UserCaracs", Asset<CharacterData>("Data/Character/User"))
                .Set("m_RandomTeamA", Asset<RandomTeam>("Data/Teams/RandomA"))
                .Set("m_RandomTeamB", Asset<RandomTeam>("Data/Teams/RandomB"));
        }

        static void BuildCelebrations()
        {
            GameObject l_Root = Go("CelebrationManager");
            GameObject l_Stage = Go("CelebrationStage", l_Root.transform), l_Shop = Go("ShopStage", l_Root.transform);
            for (int i = 0; i < 6; i++)
                PlayerPrefab.Skins(i < 5 ? l_Stage.transform : l_Shop.transform, "Puppet" + i);
            l_Root.Add<CelebrationManager>().Set("m_CelebrationStage", l_Stage).Set("m_ShopStage", l_Shop);
        }

        /// <summary> The crowd and the stadium's props, placed at random as the scene's designers did. </summary>
        static void BuildDecor()
        {
            GameObject l_Fan = Engine.Prefab(() => Go("Fan"));
            GameObject l_Flag = Engine.Prefab(() => Go("FanFlag"));
            RandomizeObject l_Crowd = Go("Crowd").Add<RandomizeObject>();
            List<GameObject> l_Seats = new List<GameObject>();
            for (int i = 0; i < 4; i++)
            {
                GameObject l_Seat = Go("Seat" + i, l_Crowd.transform, new Vector3(-340, 0, -300 + 200 * i));
                l_Seats.Add(l_Seat);
                GameObjectToChange l_Entry = new GameObjectToChange { gameobjectDummy = l_Seat };
                l_Entry.gameobjectPool.gameobjects.AddRange(new[] { l_Fan, l_Flag });
                l_Crowd.gameobjectToRandomized.Add(l_Entry);
            }
            RandomizeTransform l_Randomize = l_Crowd.gameObject.Add<RandomizeTransform>();
            l_Randomize.targets = l_Seats;
            l_Randomize.scaleRandom = true;
            l_Randomize.scaleMin = Vector3.one * 0.8f;
            l_Randomize.scaleMax = Vector3.one * 1.2f;
        }
    }
}
