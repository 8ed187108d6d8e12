/*
 * Integration tests that drive the running game through the GameTest helpers and then check what
 * it shows and stores. Input goes in as match setup, button presses, debug-key commands, mouse
 * input and stepped engine time. Results are read back from the screen text, the log and private
 * fields fetched by name with Field, so renaming those fields breaks these tests. Steps within a
 * test run in order: each assertion depends on the time advanced and the phase reached before it.
 */
using System.Linq;
using Dradeno.LevelViews;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> Tracking, camera and HUD, debug keys, and the parts the scene is made of. </summary>
    public class SceneTests : GameTest
    {
        /// <summary>
        /// Possession goes from the human to a team B player before the human scores, so both the
        /// possession split and the lost-ball count have something to measure.
        /// </summary>
        [Fact]
        public void TrackingCountsTheMatchAndSendsItsEvents()
        {
            StartMatch(3);
            TheBall.Holder = Human;
            Engine.RunSeconds(0.5f);
            TheBall.Holder = Players(Team.B)[1];
            Engine.RunSeconds(0.5f);
            Touchdown(Human);
            WaitFor(GamePhase.SUCCESS, 10);

            GATracker l_Tracker = Find<GATracker>();
            // The per-team and per-player records are private tracker fields read by their exact
            // names.
            TrackedFootballEntity l_TeamA = (TrackedFootballEntity)Field(l_Tracker, "m_TeamATracking"), l_TeamB = (TrackedFootballEntity)Field(l_Tracker, "m_TeamBTracking");
            TrackedFootballEntity l_You = (TrackedFootballEntity)Field(l_Tracker, "m_PlayerTracking");
            Assert.Equal(1, l_TeamA.m_Touchdowns);
            Assert.Equal(1, l_You.m_Touchdowns);
            Assert.Equal(2, l_TeamA.m_LostBalls);
            // Team A and team B possession shares must add up to 100 percent, to three decimal
            // places.
            Assert.Equal(100f, l_TeamA.m_BallPossessionPercent + l_TeamB.m_BallPossessionPercent, 3);
            Assert.True(l_You.m_BallPossessionPercent > 0f);
            Assert.Contains("[tracking] MatchWon MatchIndex=", m_Log.ToString());
        }

        [Fact]
        public void TheCameraTakesEachPhasesPoseFollowsSpinsAndShakesAndTheHudShowsTheBall()
        {
            Load();
            Transform l_Holder = Find<MainCamera>().transform, l_Camera = Camera.main.transform;
            // In the main menu the camera holder is turned 180 degrees around the vertical axis.
            Assert.Equal(180f, l_Holder.localRotation.eulerAngles.y, 1);
            Press("Shop");
            Assert.Equal(new Vector3(0.9f, -1.4f, -411.5f), l_Holder.position);
            Press("Back");
            // Color 1 is equipped before Restart, and the holder and camera are fetched again
            // afterwards, so the old references are not reused.
            Find<InventoryManager>().Equip(ShopView.EShopCategory.COLOR, 1);
            Restart();
            l_Holder = Find<MainCamera>().transform;
            l_Camera = Camera.main.transform;

            Press("Play");
            Engine.RunFrames(2);
            // Two frames after Play, the camera sits within 2 units of the gameplay offset (0, 90,
            // -90), and the hands-loop prompt is shown.
            Assert.True((new Vector3(0, 90, -90) - l_Camera.localPosition).magnitude < 2f);
            Assert.Contains("HandsLoop~In", Screen());
            Human.transform.position = new Vector3(30, 0, -60);
            // The human is moved away, and after half a second the holder must have closed at
            // least half of that gap.
            float l_Gap = (l_Holder.position - Human.transform.position).magnitude;
            Engine.RunSeconds(0.5f);
            Assert.True((l_Holder.position - Human.transform.position).magnitude < l_Gap / 2);

            BallHUD l_HUD = Find<BallHUD>();
            // The HUD's team A color is the dark shade of color 1, the one equipped before the
            // restart.
            Assert.Equal(Find<InventoryManager>().GetTeamColor(1).m_TeamDarkColor, Field(l_HUD, "m_TeamAColor"));
            Transform l_Sign = (Transform)Field(l_HUD, "m_GroundSignTransform");
            Assert.True(l_Sign.gameObject.activeSelf);
            Assert.Equal(TheBall.transform.position.Flat(), l_Sign.position);
            // Making the ball kinematic keeps physics from moving it out of its far position
            // during the step, so the ground sign hides and the on-screen sign shows. The body is
            // made non-kinematic again right after.
            TheBall.transform.position = new Vector3(100, 2, -600);
            TheBall.GetComponent<Rigidbody>().isKinematic = true;
            Engine.Step();
            Assert.False(l_Sign.gameObject.activeSelf);
            Assert.True(((UnityEngine.UI.Image)Field(l_HUD, "m_HUDSignVisual")).gameObject.activeSelf);
            TheBall.GetComponent<Rigidbody>().isKinematic = false;

            Player l_Opponent = Players(Team.B)[1];
            // An opponent 8.4 units ahead and facing the human collides with him in one step. That
            // logs a heavy haptic, and 0.06 seconds later the shake has moved the camera off its
            // rest position.
            l_Opponent.transform.position = Human.transform.position + Human.transform.forward * 8.4f;
            l_Opponent.transform.rotation = Quaternion.LookRotation(-Human.transform.forward);
            Engine.Step();
            Assert.Contains("[haptic] Heavy", m_Log.ToString());
            Engine.RunSeconds(0.06f);
            Assert.NotEqual(Vector3.zero, Find<CameraShake>().transform.localPosition);

            // Holding the mouse at screen center for 2.1 seconds takes the hands-loop prompt off
            // the screen.
            Input.SetMouse(new Vector2(540, 960), true);
            Engine.RunSeconds(2.1f);
            Input.SetMouse(new Vector2(540, 960), false);
            Assert.DoesNotContain("HandsLoop", Screen());

            // After the touchdown the holder keeps rotating, so its rotation half a second later
            // differs from before.
            Touchdown(Human);
            Quaternion l_Before = l_Holder.rotation;
            Engine.RunSeconds(0.5f);
            Assert.NotEqual(l_Before, l_Holder.rotation);
        }

        [Fact]
        public void DebugKeysCycleTheViewsAndShakeTheScreen()
        {
            // Each RightArrow debug key moves to the next view: main menu, then progression, then
            // success.
            Load();
            Do("key RightArrow");
            Assert.DoesNotContain("[MainMenuView]", Screen());
            Assert.Contains("[ProgressionView]", Screen());
            Do("key RightArrow");
            Assert.True(Find<SuccessView>().gameObject.activeSelf);

            ScreenShaker l_Shaker = Find<ScreenShaker>();
            // S starts a shake coroutine. After W and half a second, the shaker is back at its
            // rest position.
            Do("key S");
            Assert.NotNull(Field(l_Shaker, "m_ShakeCoroutine"));
            Vector3 l_Rest = l_Shaker.transform.position;
            Do("key W");
            Engine.RunSeconds(0.5f);
            Assert.Equal(l_Rest, l_Shaker.transform.position);

            Do("key RightArrow", "key RightArrow", "key RightArrow");
            SuccessStarsView l_Stars = Find<SuccessStarsView>();
            // Showing one star leaves the first in Show and the other two Hidden once the
            // one-second animation has run.
            l_Stars.Show(1);
            Engine.RunSeconds(1f);
            Assert.Equal(new[] { "Show", "Hidden", "Hidden" }, l_Stars.m_Stars.Select(_Star => _Star.CurrentState));
        }

        [Fact]
        public void TheSceneIsDressedAndItsPartsAct()
        {
            Load();
            // Each seat under the randomizer holds exactly one child and has an x scale between
            // 0.8 and 1.2.
            foreach (Transform l_Seat in Find<RandomizeSuite.RandomizeObject>().transform)
            {
                Assert.Equal(1, l_Seat.childCount);
                Assert.InRange(l_Seat.localScale.x, 0.8f, 1.2f);
            }
            Assert.Contains(Find<PlayerManager>().m_TeamBName, Resources.Load<RandomizeSuite.StringPool>("Data/Names")._Strings);
            // An empty pool list gives an empty result even when two strings are asked for.
            Assert.Empty(RandomizeSuite.RandomizeStringList.instance.GetRandomStrings(new System.Collections.Generic.List<RandomizeSuite.StringPool>(), 2));
            Assert.Equal(0.45f, Object.FindObjectsOfType<ZendaTra.Scaler>().Single().transform.localScale.x, 2);

            Press("Play");
            Engine.RunFrames(2);
            Player l_You = Human;
            Transform l_Label = l_You.m_Label.transform;
            // The player label faces the camera: the dot product of its forward and the direction
            // to the camera is above 0.99.
            Assert.True(Vector3.Dot(l_Label.forward, (Camera.main.transform.position - l_Label.position).normalized) > 0.99f);

            // Placed at x = 305, the human is pushed back to x = 295 within two frames and enters
            // the Bumped state.
            l_You.transform.position = new Vector3(305, 0, -60);
            Engine.RunFrames(2);
            Assert.Equal(295f, l_You.transform.position.x, 0);
            Assert.Equal(MoveState.Bumped, l_You.State);
            l_You.State = MoveState.Ragdoll;
            Assert.True(((ParticleSystem)Field(l_You.GetComponent<ParticuleDisplayer>(), "m_Particule")).isPlaying);

            // After a 2.1-second wait, a second collision spawns self-destroying effects. Unity's
            // == null check shows they are all destroyed within 1.1 seconds.
            Engine.RunSeconds(2.1f);
            Player l_Opponent = Players(Team.B)[1];
            l_Opponent.transform.position = l_You.transform.position + l_You.transform.forward * 8.4f;
            Engine.Step();
            SelfDestroy[] l_Fx = Object.FindObjectsOfType<SelfDestroy>();
            Assert.NotEmpty(l_Fx);
            Engine.RunSeconds(1.1f);
            Assert.All(l_Fx, _Fx => Assert.True(_Fx == null));

            // Moving the ball to z = -600 makes the match log "Defeat !".
            TheBall.transform.position = new Vector3(0, 2, -600);
            Engine.RunFrames(2);
            Assert.Contains("Defeat !", m_Log.ToString());
            Find<MainCamera>().m_FxRankUp.Play();
            Assert.True(Find<MainCamera>().m_FxRankUp.GetComponent<ParticleSystem>().isPlaying);
        }
    }
}
