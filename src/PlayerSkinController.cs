/*
 * Owns the set of skin variants under a player, tracks the current one by index, and routes
 * material and animator access to it. It starts on the user's selected skin and team colour and
 * follows inventory changes while IsSkinRefreshed is true. It can also be switched to another
 * skin, or turn its children's event listening on or off.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class PlayerSkinController : MonoBehaviour, Celebration
{
    private InventoryManager m_InventoryManager;
    /// <summary>
    /// Used directly as an index into m_PlayerSkins, so skin IDs must match the order of the child
    /// skins.
    /// </summary>
    private int m_PlayerSkinIndex;
    private bool m_IsSkinRefreshed;

    [SerializeField] private PlayerSkin[] m_PlayerSkins;

    private Material m_Material;

    public bool IsSkinRefreshed
    {
        get
        {
            return m_IsSkinRefreshed;
        }
        set
        {
            if (value == true &&
                m_IsSkinRefreshed == false)
            {
                m_IsSkinRefreshed = true;
                SubscribeEvents(true);
            }
            else
                if (value == false &&
                m_IsSkinRefreshed == true)
            {
                m_IsSkinRefreshed = false;
                SubscribeEvents(false);
            }
        }
    }

    public PlayerSkin PlayerSkin { get {
            // Fills the array on first access if that happens before Awake, including inactive
            // children.
            if (m_PlayerSkins == null)
                m_PlayerSkins = GetComponentsInChildren<PlayerSkin>(true);
            return m_PlayerSkins[m_PlayerSkinIndex]; } }

    public Material Material { set { m_Material = value;
            this.PlayerSkin.Material = m_Material; } }
    public Animator Animator { get => this.PlayerSkin.Animator; set => this.PlayerSkin.Animator = value; }

    #region Main
    private void Awake()
    {
        m_PlayerSkins = GetComponentsInChildren<PlayerSkin>(true);
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;

        IsSkinRefreshed = true;
        m_PlayerSkinIndex = m_InventoryManager.GetPlayerSkin().m_SkinID;
        Material = m_InventoryManager.GetPlayerTeamColor().m_TeamMat;
    }
    #endregion

    private void SubscribeEvents(bool _IsSubscribed)
    {
        if (_IsSubscribed)
        {
            m_InventoryManager.OnPlayerSkinChanged += OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
        }
        else
        {
            m_InventoryManager.OnPlayerSkinChanged -= OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged -= OnTeamColorChanged;
        }
    }

    void OnTeamColorChanged(TeamColorData _Newcolor)
    {
        // Only stored; the new colour reaches the visible skin at the next skin change or Material
        // assignment.
        m_Material = _Newcolor.m_TeamMat;
    }

    void OnPlayerSkinChanged(PlayerSkinData _SkinData)
    {
        m_PlayerSkinIndex = _SkinData.m_SkinID;
        // Reapplies the stored material to the newly selected skin.
        Material = m_Material;
    }

    public void PlayAnimation(string _Animation)
    {
        // Playback speed is drawn between 0.7 and 1.3 on every call.
        Animator.speed = UnityEngine.Random.Range(0.7f, 1.3f);
        Animator.Play(_Animation);
    }

    /// <summary>
    /// Updates the index and lets each child decide its own visibility, but does not reapply the
    /// material.
    /// </summary>
    public void ActiveSkin(int _Index)
    {
        m_PlayerSkinIndex = _Index;

        for (int i = 0; i < m_PlayerSkins.Length; i++)
        {
            m_PlayerSkins[i].CheckActivation(_Index);
        } 
    }

    /// <summary>
    /// Turns inventory event listening on or off for every child skin.
    /// </summary>
    public void RefreshSkins(bool _IsRefresh)
    {
        for (int i = 0; i < m_PlayerSkins.Length; i++)
        {
            m_PlayerSkins[i].IsSkinRefreshed = _IsRefresh;
        }
    }
}
