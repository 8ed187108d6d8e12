/*
 * One visual variant of a player. Its GameObject is active only while its m_SkinID matches the
 * selected skin, and its team material fills one slot of the skinned mesh renderer. While
 * IsSkinRefreshed is true it follows the inventory's skin and team colour events; the controller
 * on the player switches that on or off and forwards materials to it.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class PlayerSkin : MonoBehaviour
{
    private InventoryManager m_InventoryManager;
    public int m_SkinID;
    public int m_MaterialIndex;
    [SerializeField] private SkinnedMeshRenderer m_SkinColor;
    private Material m_Material;
    private Animator m_Animator;
    private bool m_IsSkinRefreshed;

    public Animator Animator { get => m_Animator; set => m_Animator = value; }
    public Material Material {
        get => m_Material;
        set {
            m_Material = value;
            // Replace only the material at the configured index
            Material[] mats = m_SkinColor.materials;
            // m_MaterialIndex must lie within the renderer's material array.
            mats[m_MaterialIndex] = value;
            // Renderer.materials returns a copy, so the edited array has to be written back to
            // take effect.
            m_SkinColor.materials = mats;
        }
    }
    public bool IsSkinRefreshed
    {
        get
        {
            return m_IsSkinRefreshed;
        }
        set
        {
            // Events are subscribed or removed only when the state changes, so setting the same
            // value twice never adds a second handler.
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

    #region Main
    private void Awake()
    {
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_Animator = GetComponent<Animator>();

        IsSkinRefreshed = true;

        // Only the skin matching the user's current selection stays active at start.
        gameObject.SetActive(m_InventoryManager.GetPlayerSkin().m_SkinID == m_SkinID);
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
        Material = _Newcolor.m_TeamMat;
    }

    void OnPlayerSkinChanged(PlayerSkinData _Data)
    {
        CheckActivation(_Data.m_SkinID);
        // Reapplies the stored material after the activation change.
        Material = m_Material;
    }

    public void CheckActivation(int _Index)
    {
        this.gameObject.SetActive(_Index == m_SkinID);
    }
}
