/*
 * Places players in set positions and states, steps the engine, and checks movement from drag
 * input, ball pickup and drop, the result of each contact, and what the computer players choose.
 * Meet puts two players 8.4 units apart at c_Field with speed 40, so a single step brings them
 * into contact. Results records each TackleResult a body reports, and Body reaches the physics
 * body through the move system. Cohort ids set on RemoteManager during a match switch extra
 * effects on for the contacts that follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> Steering, the ball, tackles and the computer players. </summary>
    public class PlayerTests : GameTest
    {
        /// <summary>
        /// The shared contact spot; tests that need a third player place it relative to this point.
        /// </summary>
        static readonly Vector3 c_Field = new Vector3(-250, 0, 0);
        /// <summary>
        /// The screen centre in pixels, where every simulated drag starts.
        /// </summary>
        static Vector2 Center => new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        static PhysicBody Body(Player _Player) => _Player.m_MoveSystem.m_PhysicBody;

        /// <summary> Puts two players face to face (or _Second turned away) on a free part of the pitch. </summary>
        static void Meet(Player _First, MoveState _FirstState, Player _Second, MoveState _SecondState, bool _SecondFacesFirst = true)
        {
            _First.transform.position = c_Field;
            _First.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            _Second.transform.position = c_Field + Vector3.forward * 8.4f;
            _Second.transform.rotation = Quaternion.LookRotation(_SecondFacesFirst ? Vector3.back : Vector3.forward);
            _First.State = _FirstState;
            _Second.State = _SecondState;
            // At speed 40 with 8.4 units between them, one step makes the two players meet. The
            // assert checks that setting Speed gave at least one body a velocity.
            Body(_First).Speed = Body(_Second).Speed = 40f;
            Assert.True(Body(_First).Velocity.magnitude + Body(_Second).Velocity.magnitude > 0f);
        }

        static List<TackleResult> Results(Player _Player)
        {
            List<TackleResult> l_Results = new List<TackleResult>();
            // The handler stays on the body for the rest of the test, so the list keeps filling as
            // contacts happen.
            Body(_Player).OnTackleResult += (_Data, _Result) => l_Results.Add(_Result);
            return l_Results;
        }

        [Fact]
        public void DraggingTurnsAndSpeedsTheHumanAndAFullGaugeReleaseTriplesTheSpeed()
        {
            StartMatch();
            Player l_You = Human;
            Vector3 l_Start = l_You.transform.position;
            // Before any drag, the angular speed is at its maximum.
            Assert.Equal(Body(l_You).MaxAngularSpeed, Body(l_You).AngularSpeed);
            float l_Deceleration = Body(l_You).Deceleration;
            // A high deceleration makes the dash wear off within the one second checked below; the
            // real value is restored before the last part.
            Body(l_You).Deceleration = 50f;

            // A drag is a press at the centre, one step, then the same press 300 pixels to the
            // right.
            Input.SetMouse(Center, true);
            Engine.Step();
            Input.SetMouse(Center + new Vector2(300, 0), true);
            Engine.RunFrames(2);
            // Two frames into the drag the speed is above 1 but at most half the maximum, so speed
            // builds up over time.
            Assert.InRange(Body(l_You).Speed, 1f, Body(l_You).MaxSpeed / 2);
            Engine.RunSeconds(0.9f);
            Assert.True(l_You.transform.forward.x > 0.9f);
            Assert.True(l_You.transform.position.x > l_Start.x + 10f);
            Assert.True(((Transform)Field(l_You.GetComponent<PlayerFxController>(), "m_DirectionArrow")).gameObject.activeSelf);
            // After 0.9 s of dragging, the dash gauge is full and the desired speed is at maximum;
            // changing the drag direction keeps it there.
            Assert.Equal(1f, ((UnityEngine.UI.Image)Field(l_You.GetComponent<PlayerFxController>(), "m_DashJauge")).fillAmount);
            Assert.Equal(Body(l_You).MaxSpeed, Body(l_You).DesiredSpeed);
            Input.SetMouse(Center + new Vector2(0, 300), true);
            Engine.Step();
            Assert.Equal(Body(l_You).MaxSpeed, Body(l_You).DesiredSpeed);

            float l_Before = Body(l_You).Speed;
            // Releasing with a full gauge gives a dash of 2.5 to 3.1 times the speed before it.
            // For example, from speed 10 the dash must lie between 25 and 31.
            Input.SetMouse(Center + new Vector2(0, 300), false);
            Engine.Step();
            float l_Dash = Body(l_You).Speed;
            Assert.InRange(l_Dash, l_Before * 2.5f, l_Before * 3.1f);
            // A tap adds no speed, and one second later, with deceleration 50, the speed is below
            // where the dash began.
            Hand.Tap(Center.x, Center.y);
            Assert.True(Body(l_You).Speed <= l_Dash);
            Engine.RunSeconds(1f);
            Assert.True(Body(l_You).Speed < l_Before);

            Body(l_You).Deceleration = l_Deceleration;
            Input.SetMouse(Center, true);
            Engine.Step();
            Input.SetMouse(Center + new Vector2(300, 0), true);
            Engine.RunSeconds(0.9f);
            Input.SetMouse(Center + new Vector2(300, 0), false);
            Engine.Step();
            // After a touchdown, the human stays where it stopped, even right after a dash
            // release.
            Touchdown(l_You);
            Vector3 l_Stopped = l_You.transform.position;
            Engine.RunSeconds(1f);
            Assert.Equal(l_Stopped, l_You.transform.position);
        }

        [Fact]
        public void ALooseBallIsPickedUpCarriedDroppedOutsideAndScoredPastTheLine()
        {
            StartMatch();
            Player l_You = Human;
            // A ball placed two units above the human is picked up within three frames and snapped
            // to m_BallPosition.
            TheBall.transform.position = l_You.transform.position + Vector3.up * 2;
            Engine.RunFrames(3);
            Assert.Equal(l_You, TheBall.Holder);
            Assert.Equal(l_You.m_BallPosition.position, TheBall.transform.position);

            // Moving the holder out to x 320 drops the ball, which ends up back below x 311.
            l_You.transform.position = new Vector3(320, 0, -60);
            Engine.RunFrames(2);
            Assert.Null(TheBall.Holder);
            Assert.True(TheBall.transform.position.x < 311f);
            Input.SetMouse(Center, true);
            Engine.Step();
            Input.SetMouse(Center + new Vector2(0, 300), true);
            // Steps up to 50 times until the drag puts the human in Run, then checks that the turn
            // rate has fallen to m_AngularSpeedMin.
            for (int i = 0; i < 50 && l_You.State != MoveState.Run; i++) Engine.Step();
            Assert.Equal(MoveState.Run, l_You.State);
            Assert.Equal(((MovementCaracData)Field(Body(l_You), "m_MoveCaracs")).m_AngularSpeedMin, Body(l_You).MinAngularSpeed);
            Input.SetMouse(Center + new Vector2(0, 300), false);

            TheBall.Holder = l_You;
            // Carrying the ball to z 560 crosses the line, which gives TOUCHDOWN and one point to
            // team A.
            l_You.transform.position = new Vector3(0, 0, 560);
            Engine.RunFrames(3);
            Assert.Equal(GamePhase.TOUCHDOWN, Phase);
            Assert.Equal(1, Game.ScoreTeamA);
        }

        [Fact]
        public void ARunnerTacklingTheHolderTakesTheBallAndTheHolderRagdollsThenRecovers()
        {
            StartMatch();
            Player l_You = Human, l_Holder = Players(Team.B)[1];
            TheBall.Holder = l_Holder;
            // The human runs into a ball holder who faces it: the human takes the ball and gets
            // one tackle, and the holder ragdolls but recovers within 2.1 s.
            Meet(l_You, MoveState.Run, l_Holder, MoveState.BallHolder);
            Engine.Step();

            Assert.Equal(l_You, TheBall.Holder);
            Assert.Equal(MoveState.Ragdoll, l_Holder.State);
            Assert.Equal(1, l_You.m_StatsRecorder.m_Stats.m_Tackle);
            Engine.RunSeconds(2.1f);
            Assert.NotEqual(MoveState.Ragdoll, l_Holder.State);
        }

        /// <summary>
        /// Each row gives the human's state, the computer's state, whether the computer faces the
        /// human, the computer's state afterwards, and the one result it reports. Two facing
        /// runners give Draw and Bumped. A runner hitting an idle player gives Failure and Ragdoll,
        /// whether facing or not. Two sprinters, or a runner hitting an idle human, give Success
        /// and Bumped.
        /// </summary>
        [Theory]
        [InlineData(MoveState.Run, MoveState.Run, true, MoveState.Bumped, TackleResult.Draw)]
        [InlineData(MoveState.Run, MoveState.Idle, false, MoveState.Ragdoll, TackleResult.Failure)]
        [InlineData(MoveState.Run, MoveState.Idle, true, MoveState.Ragdoll, TackleResult.Failure)]
        [InlineData(MoveState.Sprint, MoveState.Sprint, true, MoveState.Bumped, TackleResult.Success)]
        [InlineData(MoveState.Idle, MoveState.Run, true, MoveState.Bumped, TackleResult.Success)]
        public void ContactOutcomesFollowFacingAndStateStrength(MoveState _Human, MoveState _Computer, bool _ComputerFaces, MoveState _ComputerAfter, TackleResult _ComputerResult)
        {
            StartMatch();
            Player l_Computer = Players(Team.B)[1];
            List<TackleResult> l_Results = Results(l_Computer);
            Meet(Human, _Human, l_Computer, _Computer, _ComputerFaces);
            Engine.Step();

            Assert.Equal(_ComputerAfter, l_Computer.State);
            // Single also checks that exactly one result was reported.
            Assert.Equal(_ComputerResult, l_Results.Single());
        }

        [Fact]
        public void AComputerInterceptorTakesTheBallFromTheHuman()
        {
            StartMatch();
            Player l_Computer = Players(Team.B)[1];
            TheBall.Holder = Human;
            // The roles are swapped: the computer runs into the human holder, takes the ball and
            // leaves the human Bumped.
            Meet(l_Computer, MoveState.Run, Human, MoveState.BallHolder);
            Engine.Step();

            Assert.Equal(l_Computer, TheBall.Holder);
            Assert.Equal(MoveState.Bumped, Human.State);
        }

        [Fact]
        public void CohortsAddTheShockWaveTheAllyPassAndTheBoosts()
        {
            StartMatch();
            // The cohort is read during play, so setting it after StartMatch covers the next
            // contact.
            RemoteManager.instance.actualCohort = "With_AB3_BallShockWave";
            Player l_Holder = Players(Team.B)[1], l_Near = Players(Team.B)[2];
            TheBall.Holder = l_Holder;
            Meet(Human, MoveState.Run, l_Holder, MoveState.BallHolder);
            // The teammate 30 units to the side is bumped by the shock wave from the tackle, and a
            // particle system under FXManager plays.
            l_Near.transform.position = c_Field + Vector3.right * 30;
            Engine.Step();
            Assert.Equal(MoveState.Bumped, l_Near.State);
            Assert.True(Find<FXManager>().GetComponentInChildren<ParticleSystem>().isPlaying);

            RemoteManager.instance.actualCohort = "With_AB6_AllyPass";
            Player l_Ally = Players(Team.A)[1];
            TheBall.Holder = l_Ally;
            // With AllyPass, running into a teammate who holds the ball hands the ball to the
            // human.
            Meet(Human, MoveState.Run, l_Ally, MoveState.BallHolder);
            Engine.Step();
            Assert.Equal(Human, TheBall.Holder);

            RemoteManager.instance.actualCohort = "WithBumpBoost";
            // Moves the ally away from c_Field so it plays no part in the next contact.
            l_Ally.transform.position = new Vector3(250, 0, 0);
            Meet(Human, MoveState.Run, Players(Team.B)[3], MoveState.Idle);
            Engine.Step();
            // A bump boost slows time to 0.3 and plays the boost particles.
            Assert.Equal(0.3f, Time.timeScale);
            Assert.True(((ParticleSystem)Field(Human.GetComponent<PlayerFxController>(), "m_FxBoosting")).isPlaying);
        }

        [Fact]
        public void AnOpponentPassedWithoutContactIsADodge()
        {
            StartMatch();
            RemoteManager.instance.actualCohort = "WithDodgeBoost";
            Player l_You = Human, l_Opponent = Players(Team.B)[1];
            TheBall.Holder = l_You;
            l_You.transform.position = c_Field;
            l_You.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            // One pass: the opponent stands 20 units to the side and 15 ahead, and in the next
            // step the human jumps 40 ahead, past it with no contact.
            void Pass()
            {
                l_You.transform.position = c_Field;
                l_Opponent.transform.position = c_Field + new Vector3(20, 0, 15);
                Engine.Step();
                l_You.transform.position = c_Field + Vector3.forward * 40;
                Engine.Step();
            }
            Pass();

            Assert.Equal(1, l_You.m_StatsRecorder.m_Stats.m_Dodge);
            // A dodge counts in the stats, logs a heavy haptic and slows time to 0.3.
            Assert.Contains("[haptic] Heavy", m_Log.ToString());
            Assert.Equal(0.3f, Time.timeScale);
            Touchdown(l_You);
            // After a touchdown, the same pass is not counted again, so the dodge count stays at
            // 1.
            Pass();
            Assert.Equal(1, l_You.m_StatsRecorder.m_Stats.m_Dodge);
        }

        [Fact]
        public void ComputerPlayersFollowTheirBehaviourForEachSituationAndStayInThePitch()
        {
            StartMatch();
            Player l_Attacker = Players(Team.B)[0];
            IAController l_Controller = l_Attacker.GetComponent<IAController>();
            // Steps once, then reads the private m_CurrentBehaviour, so each answer reflects the
            // ball holder set just before.
            string Behaviour() { Engine.Step(); return (string)Field(l_Controller, "m_CurrentBehaviour"); }

            // With the ball loose the attacker heads for it. With the ball itself it dodges the
            // nearest player. With a teammate holding it, it orbits the holder, and with an
            // opponent holding it, it rushes the holder.
            Assert.Equal("StraightToBall", Behaviour());
            TheBall.Holder = l_Attacker;
            Assert.Equal("DodgeNearestToSelf", Behaviour());
            TheBall.Holder = Players(Team.B)[1];
            Assert.Equal("OrbitBallHolder", Behaviour());
            TheBall.Holder = Players(Team.A)[1];
            Assert.Equal("PredictRushBallHolder", Behaviour());

            BehaviourStateFSM l_Fsm = (BehaviourStateFSM)Field(l_Controller, "m_BehaviourFSM");
            // All nine states must give a direction that is a number, not NaN.
            Assert.Equal(9, l_Fsm.States.Count);
            foreach (BehaviourState l_State in l_Fsm.States.Values)
                Assert.False(float.IsNaN(l_State.DefineDirection().x));

            TheBall.Holder = null;
            // With the player at x 298 and the ball far ahead along z, the desired direction must
            // point toward smaller x.
            l_Attacker.transform.position = new Vector3(298, 0, 0);
            TheBall.transform.position = new Vector3(298, 2, 200);
            Engine.RunFrames(2);
            Assert.True(Body(l_Attacker).DesiredDirection.x < 0f);
        }
    }
}
