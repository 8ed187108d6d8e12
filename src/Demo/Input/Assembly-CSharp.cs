/// <summary>
/// Holds several separate gameplay pieces: a currency display view, a dash mechanic, two defensive
/// AI steering states, a pinch-to-scale component, and coroutine yield instructions that wait on
/// tween state. The currency view listens for currency changes on the UserInfo singleton and shows
/// or hides itself as the game phase changes. Dash fills a gauge while direction input arrives and
/// fires a timed speed boost when input is released on a full gauge. The defensive states each turn
/// player and ball positions into a 2D steering direction, where x maps to world x and y maps to
/// world z.
/// </summary>
public class CurrencyView : Dradeno.LevelViews.View<CurrencyView> {
    public UnityEngine.UI.Text m_CurrencyText;

    // Fields
    private UnityEngine.Animator m_CurrencyAnimator;
    private IAPView m_IAPView;

    // Methods

    public CurrencyView() { }

    /// <summary>
    /// Subscribes OnCurrencyChange here and removes it in OnDestroy. Removing a freshly built
    /// delegate works because delegates compare equal when their target and method match.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        this.m_IAPView = SingletonMB<IAPView>.Instance;
        this.m_CurrencyAnimator = base.GetComponent<UnityEngine.Animator>();
        UserInfo userInfo = SingletonMB<UserInfo>.Instance;
        userInfo.OnCurrencyChange = (UserInfo.OnCurrencyChangeEvent)System.Delegate.Combine(a: userInfo.OnCurrencyChange, b: new UserInfo.OnCurrencyChangeEvent(this.OnCurrencyChange));
    }

    /// <summary>
    /// For one particular cohort value, Show returns without calling base.Show, so this view stays
    /// hidden in every phase that would otherwise show it.
    /// </summary>
    public override void Show() {
        if(DradenoSauce.GetPlayerCohort() == "With_AB15_NoIAP") {
                return;
        }
        
        base.Show();
    }

    private void OnDestroy() {
        // Returns early when the singleton Instance is null, so there is no UserInfo delegate to
        // remove.
        if(SingletonMB<UserInfo>.Instance == null) {
                return;
        }
        
        UserInfo userInfo = SingletonMB<UserInfo>.Instance;
        userInfo.OnCurrencyChange = (UserInfo.OnCurrencyChangeEvent)System.Delegate.Remove(source: userInfo.OnCurrencyChange, value: new UserInfo.OnCurrencyChangeEvent(this.OnCurrencyChange));
    }

    /// <summary>
    /// Pushes the new value straight into the text; for example, 250 becomes "250".
    /// </summary>
    private void OnCurrencyChange(int _Value) {
        this.SetCurrency(_Count: _Value);
    }

    /// <summary>
    /// Relies on the Animator cached in Awake, and on the "Idle" and "Earn" states existing in its
    /// controller.
    /// </summary>
    public void DisplayEarnCurrency(bool _IsDisplayed) {
        if(_IsDisplayed == false) {
                this.m_CurrencyAnimator.Play(stateName: "Idle");
                return;
        }
        
        this.m_CurrencyAnimator.Play(stateName: "Earn");
    }

    /// <summary>
    /// Shows the view in the four menu and result phases. Any other phase hides it, and Hide is
    /// called only when m_Visible is true.
    /// </summary>
    protected override void OnGamePhaseChanged(GamePhase _Gamephase) {
        switch(_Gamephase) {
            case GamePhase.MAIN_MENU:
            {
                this.Show();
                return;
            }
            case GamePhase.SHOP:
            {
                this.Show();
                return;
            }
            case GamePhase.SUCCESS:
            {
                this.Show();
                return;
            }
            case GamePhase.FAILURE:
            {
                this.Show();
                return;
            }
            default:
            {
                if(this.m_Visible == false) {
                        return;
                }
                
                this.Hide();
                return;
            }
        }
    }

    public void SetCurrency(int _Count) {
        this.m_CurrencyText.text = _Count.ToString();
    }

    public void OnIAPButton() {
        this.m_IAPView.Show();
    }
}

/// <summary>
/// Dash state is driven entirely by the handlers subscribed in the constructor: direction input
/// charges the gauge, input release may fire the dash, and phase changes reset everything.
/// </summary>
public class Dash {
    // Fields
    private const float c_DashProgressSpeed = 1.4f;
    private bool m_IsDashReady;
    private bool m_IsDashing;
    private float m_DashProgress;
    private float m_DashDuration;
    private PhysicBody m_PhysicBody;
    private PlayerFxController m_FxController;
    private Controller m_Controller;
    private FSMManager m_FsmManager;
    private ActionDelay m_ActionDelay;

    // Properties
    private bool IsDashReady {
        get {
            return this.m_IsDashReady;
        }
        set {
            this.m_IsDashReady = value;
        }
    }

    private bool IsDashing {
        get {
            return this.m_IsDashing;
        }
        set {
            this.m_IsDashing = value;
        }
    }

    private float DashProgress {
        get {
            return this.m_DashProgress;
        }
        set {
            // Every assignment, including a reset to 0, is clamped to the range 0 to 1, checked
            // for readiness and pushed to the gauge display.
            this.m_DashProgress = UnityEngine.Mathf.Clamp01(value);
            this.CheckIfDashReady(_CurrentProgress: this.m_DashProgress);
            this.m_FxController.DashJaugeDisplay(_FillAmount: this.m_DashProgress);
        }
    }

    // Methods

    public Dash(PhysicBody _PhysicBody, PlayerFxController _FxController, Controller _Controller, float _DashDuration) {
        this.m_PhysicBody = _PhysicBody;
        this.m_DashDuration = _DashDuration;
        this.m_FxController = _FxController;
        this.m_Controller = _Controller;
        this.m_FsmManager = SingletonMB<FSMManager>.Instance;
        Controller inputController = this.m_Controller;
        inputController.OnInputUp = (UnityEngine.Events.UnityAction<UnityEngine.Vector2>)System.Delegate.Combine(a: inputController.OnInputUp, b: new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(this.OnInputUp));
        Controller directionController = this.m_Controller;
        directionController.OnDirectionReceived = (UnityEngine.Events.UnityAction<UnityEngine.Vector2>)System.Delegate.Combine(a: directionController.OnDirectionReceived, b: new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(this.OnDirectionReceived));
        this.m_FsmManager.onGamePhaseChanged += new FSMManager.OnGamePhaseChanged(this.OnGamePhaseChanged);
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase) {
        // Any phase change ends a pending dash now, then stops the body and clears all dash state.
        this.SkipDash();
        this.InitializeDash();
    }

    private void CheckIfDashReady(float _CurrentProgress) {
        // The gauge counts as ready only when it is full and no dash is running.
        bool isReady = _CurrentProgress >= 1f && !this.IsDashing;
        
        // Once ready, this returns early, so the ready animation and haptic fire once per charge.
        // Setting progress back to 0 does not clear the flag, which is why ActiveDash, ResetDash
        // and InitializeDash clear it directly.
        if(this.IsDashReady == true) {
                return;
        }
        
        if(isReady) {
            this.m_FxController.DashReadyAnimation();
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);
        }
        
        this.IsDashReady = isReady;
    }

    private void OnDirectionReceived(UnityEngine.Vector2 _Direction) {
        if(this.IsDashing == true) {
                return;
        }
        
        // The gauge does not charge during a dash. At 60 fps, deltaTime is about 0.0167, so each
        // call adds about 0.023, and a full charge from 0 takes about 1/1.4 ≈ 0.71 s of continuous
        // direction input.
        this.DashProgress += c_DashProgressSpeed * UnityEngine.Time.deltaTime;
    }

    /// <summary>
    /// Progress is reset on every release, so letting go before the gauge is full throws away the
    /// partial charge.
    /// </summary>
    private void OnInputUp(UnityEngine.Vector2 _ScreenPosition) {
        if(this.IsDashReady == true) {
                this.ActiveDash();
        }
        
        this.ResetProgress();
    }

    private void ActiveDash() {
        this.m_PhysicBody.RotationActive = false;
        this.IsDashing = true;
        this.IsDashReady = false;
        // Triples whatever the current speed is; for example, 10 becomes 30. ResetDash does not
        // restore the old speed.
        this.m_PhysicBody.Speed = this.m_PhysicBody.Speed * 3f;
        // ResetDash runs once m_DashDuration seconds have passed, or at once on a phase change.
        // Rotation stays off until then.
        this.m_ActionDelay = SingletonMB<ActionDelayManager>.Instance.DelayAction(_FixedLenthSeconds:  this.m_DashDuration, _OnAction: new System.Action(this.ResetDash), _WithUpdate:  false);
    }

    private void ResetProgress() {
        this.DashProgress = 0f;
    }

    private void SkipDash() {
        // When no dash has ever been started, there is no delay to skip.
        if(this.m_ActionDelay == null) {
                return;
        }
        
        this.m_ActionDelay.SkipDelayer();
    }

    private void ResetDash() {
        this.m_PhysicBody.RotationActive = true;
        // After a dash, speed becomes half of MaxSpeed whatever it was before; for example,
        // MaxSpeed 20 gives 10.
        this.m_PhysicBody.Speed = this.m_PhysicBody.MaxSpeed * 0.5f;
        this.IsDashing = false;
        this.ResetProgress();
        this.IsDashReady = false;
    }

    private void InitializeDash() {
        // Unlike ResetDash, this sets speed to 0. Because OnGamePhaseChanged calls SkipDash first
        // and this afterwards, the body ends up stopped.
        this.m_PhysicBody.Speed = 0f;
        this.IsDashing = false;
        this.ResetProgress();
        this.IsDashReady = false;
    }

}

/// <summary>
/// Steering state that keeps a defender close to the ball holder, either moving alongside it or
/// heading to a point in front of it.
/// </summary>
public class DefendBallHolder : BehaviourState {
    // Fields
    private Player m_Player;
    private Ball m_Ball;
    /// <summary>
    /// The constructor replaces both initial values of 50 before DefineDirection can use them.
    /// </summary>
    private float m_ProtectionRadius = 50f;
    private float m_ProtectionForward = 50f;

    // Methods

    public DefendBallHolder(Player _Player) {
        float radiusMin = 10f;
        float radiusMax = 30f;
        this.m_ProtectionForward = 25f;
        // Each instance picks its own radius between 10 and 30, so defenders built from this state
        // spread out at different distances; the forward offset is fixed at 25.
        this.m_ProtectionRadius = UnityEngine.Random.Range(min:  radiusMin, max:  radiusMax);
        this.m_Player = _Player;
        this.m_Ball = SingletonMB<Ball>.Instance;
    }

    public override UnityEngine.Vector2 DefineDirection() {
        UnityEngine.Vector2 direction = UnityEngine.Vector2.zero;
        UnityEngine.Vector3 ballPosition = this.m_Ball.transform.position;
        UnityEngine.Vector3 playerPosition = this.m_Player.transform.position;
        // Requires the ball to have a Holder; the holder's facing drives both branches below.
        UnityEngine.Vector3 holderForward = this.m_Ball.Holder.transform.forward;
        // Inside the radius, the defender copies the holder's facing on the x/z plane. Outside it,
        // the defender heads for a point ahead of the ball; for example, with the ball at the
        // origin and the holder facing +z, that point is (0, 0, 25).
        if(UnityEngine.Vector3.Distance(a:  playerPosition, b:  ballPosition) < this.m_ProtectionRadius) {
            direction.x = holderForward.x;
            direction.y = holderForward.z;
        }
        else
        {
            UnityEngine.Vector3 protectionPoint = ballPosition + holderForward * this.m_ProtectionForward;
            UnityEngine.Vector3 toProtectionPoint = (protectionPoint - playerPosition).normalized;
            direction.x = toProtectionPoint.x;
            direction.y = toProtectionPoint.z;
        }
        
        UnityEngine.Vector2 separation = BehaviourMethods.SeparationDirection(this.m_Player);
        // The chase direction is not returned as it is; it is passed together with a separation
        // direction to AverageDirection.
        return BehaviourMethods.AverageDirection(_Directions:  new UnityEngine.Vector2[] { separation, direction });
    }

}

/// <summary>
/// Steering state that keeps a defender between the ball and its own goal line, updating only at
/// the reaction rate taken from the carac data.
/// </summary>
public class DefendTouchDown : BehaviourState {
    // Fields
    private Player m_Player;
    private Ball m_Ball;
    private UpdateDelayer m_Delayer;
    private float m_BallOffset = 50f;
    private float m_TouchDownOffset = 150f;

    // Methods

    public DefendTouchDown(Player _Player, DefendTouchDownCarac _Caracs) {
        // DefineDirection always returns m_LastDirection, which changes only when the delayer
        // invokes the lambda, so the previous direction is kept between updates.
        this.m_Delayer = new UpdateDelayer(_UpdateDelay:  _Caracs.m_ReactionTime);
        float ballOffsetMin = _Caracs.m_BallOffSetMin;
        float ballOffsetMax = _Caracs.m_BallOffSetMax;
        float touchDownOffsetMin = _Caracs.m_TouchDownOffsetMin;
        float touchDownOffsetMax = _Caracs.m_TouchDownOffsetMax;
        // Both offsets are drawn once per instance from the carac ranges.
        this.m_BallOffset = UnityEngine.Random.Range(min:  ballOffsetMin, max:  ballOffsetMax);
        this.m_TouchDownOffset = UnityEngine.Random.Range(min:  touchDownOffsetMin, max:  touchDownOffsetMax);
        this.m_Player = _Player;
        this.m_Ball = SingletonMB<Ball>.Instance;
    }

    public override UnityEngine.Vector2 DefineDirection() {
        this.m_Delayer.Update(_Action:  new System.Action(() => {
            UnityEngine.Vector2 playerPosition = new UnityEngine.Vector2(this.m_Player.transform.position.x, this.m_Player.transform.position.z);
            UnityEngine.Vector2 ballPosition = new UnityEngine.Vector2(this.m_Ball.transform.position.x, this.m_Ball.transform.position.z);
            UnityEngine.Vector2 toBall = (ballPosition - playerPosition).normalized;
            // Near its own goal line, the defender follows the ball's depth. Otherwise, if it is
            // not yet between the ball and the goal, it retreats: -1 on z for team A, +1 for any
            // other team. If neither case holds, y keeps its previous value, while x always tracks
            // the ball.
            if(this.IsCloseToTouchdown(this.m_Player.Team)) {
                this.m_Delayer.m_LastDirection.y = toBall.y;
            }
            else if(!this.IsBetweenBallAndTouchdown(this.m_Player.Team)) {
                this.m_Delayer.m_LastDirection.y = this.m_Player.Team != Team.A ? 1f : -1f;
            }
            
            this.m_Delayer.m_LastDirection.x = toBall.x;
        }));
        return this.m_Delayer.m_LastDirection;
    }

    private bool IsCloseToTouchdown(Team _Team) {
        if(_Team == Team.A) {
            // Team A's goal line is at -m_PitchSizeZ. With m_PitchSizeZ 500 and an offset of 150,
            // team A counts as close below z = -350, and the other team above z = 350.
            return this.m_Player.transform.position.z < -this.m_Ball.m_PitchSizeZ + this.m_TouchDownOffset;
        }
        
        return this.m_Player.transform.position.z > this.m_Ball.m_PitchSizeZ - this.m_TouchDownOffset;
    }

    private bool IsBetweenBallAndTouchdown(Team _Team) {
        if(_Team == Team.A) {
            // With the ball at z 100 and an offset of 50, a team A defender counts as between only
            // below z = 50; the other team only above z = 150.
            return this.m_Player.transform.position.z < this.m_Ball.transform.position.z - this.m_BallOffset;
        }
        
        return this.m_Player.transform.position.z > this.m_Ball.transform.position.z + this.m_BallOffset;
    }

}

namespace Demo.Input {
    /// <summary>
    /// Grows or shrinks the object's uniform scale by the pinch offset.
    /// </summary>
    public class Player_Pinch : UnityEngine.MonoBehaviour, IPinchController {
        // Fields
        private UnityEngine.Transform m_Transform;

        // Properties
        private float PositiveUniformSize {
            get {
                // Reads only the x scale, so any non-uniform scale is replaced by a uniform one on
                // the next pinch.
                return this.m_Transform.localScale.x;
            }
            set {
                // Negative sizes are clamped; for example, a size of 0.5 pinched in by 0.8 becomes
                // 0, not -0.3.
                float size = UnityEngine.Mathf.Max(0f, value);
                this.m_Transform.localScale = UnityEngine.Vector3.one * size;
            }
        }

        // Methods

        public Player_Pinch() {
        }

        private void Awake() {
            // The pinch handlers use this cached transform, so they depend on Awake having run
            // first.
            this.m_Transform = this.transform;
        }

        public void OnPinchIn(float _Offset) {
            this.PositiveUniformSize = this.PositiveUniformSize - _Offset;
        }

        public void OnPinchOut(float _Offset) {
            this.PositiveUniformSize = this.PositiveUniformSize + _Offset;
        }

    }

}
namespace DG.Tweening {
    /// <summary>
    /// Coroutine yield instructions that each keep a tween reference and keep waiting until a given
    /// tween condition is met, or until the tween is no longer active.
    /// </summary>
    public static class DOTweenCYInstruction {
        // Methods

        public class WaitForCompletion : UnityEngine.CustomYieldInstruction {
            // Fields
            private readonly Tween t;

            // Properties
            public override bool keepWaiting {
                get {
                    // Stops waiting when the tween completes or is killed.
                    return this.t.active && !TweenExtensions.IsComplete(this.t);
                }
            }

            // Methods

            public WaitForCompletion(Tween tween) {
                this.t = tween;
            }

        }
        public class WaitForRewind : UnityEngine.CustomYieldInstruction {
            // Fields
            private readonly Tween t;

            // Properties
            public override bool keepWaiting {
                get {
                    // Keeps waiting until the tween has played once and its scaled position
                    // reaches 0. For example, position 0.3 with one completed loop gives 0.6,
                    // which is above 0, so it keeps waiting.
                    return this.t.active && (!this.t.playedOnce || this.t.position * (TweenExtensions.CompletedLoops(this.t) + 1) > 0f);
                }
            }

            // Methods

            public WaitForRewind(Tween tween) {
                this.t = tween;
            }

        }
        public class WaitForKill : UnityEngine.CustomYieldInstruction {
            // Fields
            private readonly Tween t;

            // Properties
            public override bool keepWaiting {
                get {
                    // Only a tween that is no longer active ends this wait.
                    return this.t.active;
                }
            }

            // Methods

            public WaitForKill(Tween tween) {
                this.t = tween;
            }

        }
        public class WaitForElapsedLoops : UnityEngine.CustomYieldInstruction {
            // Fields
            private readonly Tween t;
            private readonly int elapsedLoops;

            // Properties
            public override bool keepWaiting {
                get {
                    // With elapsedLoops 3, it waits while completed loops are 0, 1 or 2, and stops
                    // at 3 or if the tween is killed.
                    return this.t.active && TweenExtensions.CompletedLoops(this.t) < this.elapsedLoops;
                }
            }

            // Methods

            public WaitForElapsedLoops(Tween tween, int elapsedLoops) {
                this.t = tween;
                this.elapsedLoops = elapsedLoops;
            }

        }
        public class WaitForPosition : UnityEngine.CustomYieldInstruction {
            // Fields
            private readonly Tween t;
            private readonly float position;

            // Properties
            public override bool keepWaiting {
                get {
                    // Position is scaled by completed loops plus one; for example, position 0.5
                    // after one completed loop gives 1.0, which is then compared with the target.
                    return this.t.active && this.t.position * (TweenExtensions.CompletedLoops(this.t) + 1) < this.position;
                }
            }

            // Methods

            public WaitForPosition(Tween tween, float position) {
                this.t = tween;
                this.position = position;
            }

        }
        public class WaitForStart : UnityEngine.CustomYieldInstruction {
            // Fields
            private readonly Tween t;

            // Properties
            public override bool keepWaiting {
                get {
                    // Waits until the tween has played once, or until it stops being active.
                    return this.t.active && !this.t.playedOnce;
                }
            }

            // Methods

            public WaitForStart(Tween tween) {
                this.t = tween;
            }

        }
    }
}
