/// <summary>
/// Stores a boost speed for one physics body. When the booster is enabled, Active overwrites the
/// body's speed with that value and then raises OnBoosterActivated; otherwise it does nothing. The
/// player type is copied from the body at construction.
/// </summary>
public class Booster
{
    private PlayerType m_PlayerType;
    private PhysicBody m_PhysicBody;
    private bool m_IsActive;
    private float m_BoostSpeed;

    /// <summary>
    /// Starts as an empty lambda, so Active can invoke it before any handler is attached.
    /// </summary>
    public UnityEngine.Events.UnityAction OnBoosterActivated = new UnityEngine.Events.UnityAction(() => { });

    public Booster(PhysicBody _PhysicBody, float _BoostSpeed, bool _IsActive)
    {
        // Reads through the body's Player, so both must be non-null here.
        this.PlayerType = _PhysicBody.Player.PlayerType;
        this.m_PhysicBody = _PhysicBody;
        this.IsActive = _IsActive;
        this.m_BoostSpeed = _BoostSpeed;
    }

    public bool IsActive
    {
        get
        {
            return this.m_IsActive;
        }

        set
        {
            this.m_IsActive = value;
        }
    }

    public PlayerType PlayerType
    {
        get
        {
            return this.m_PlayerType;
        }

        set
        {
            this.m_PlayerType = value;
        }
    }

    public void Active()
    {
        if (this.IsActive)
        {
            this.m_PhysicBody.Speed = this.m_BoostSpeed;
            this.OnBoosterActivated();
        }
    }
}
