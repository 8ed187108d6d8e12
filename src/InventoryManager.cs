/*
 * Loads every customization item from Resources, stores the equipped index for each shop category
 * in persistent variables, and returns equipped or requested item data. Equip saves a new index
 * and previews it, which raises that category's change event so listeners can apply it. Preview
 * alone raises the event without saving. Awake builds all state, and Start then runs the tracker's
 * day checks. ContainsNovelty is recomputed whenever any item reports a change in its novelty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Managers;

public class InventoryManager : SingletonMB<InventoryManager>
{
    /// <summary>
    /// The key is the category's enum name plus this suffix; for example, BALL becomes
    /// "BALL_equipped".
    /// </summary>
    private const string c_KeySuffix = "_equipped";

    /// <summary>
    /// The list is indexed by (int)category and filled in Enum.GetNames order, so the enum values
    /// must run 0, 1, 2 and so on in declaration order.
    /// </summary>
    public List<PersistentVariable<int>> m_EquippedItems;

    private TeamColorData[] TeamColors { get; set; }
    private BallSkinData[] BallSkins { get; set; }
    private PlayerSkinData[] PlayerSkins { get; set; }
    private CelebrationData[] Celebrations { get; set; }
    public List<UnlockableData> Items { get; private set; }

    public delegate void OnTeamColorChangedEvent(TeamColorData _NewColor);
    public delegate void OnBallSkinChangedEvent(BallSkinData _ID);
    public delegate void OnPlayerSkinChangedEvent(PlayerSkinData _ID);
    public delegate void OnCelebrationChangedEvent(CelebrationData _NewCelebration);

    public OnTeamColorChangedEvent OnTeamColorChanged;
    public OnBallSkinChangedEvent OnBallSkinChanged;
    public OnPlayerSkinChangedEvent OnPlayerSkinChanged;
    public OnCelebrationChangedEvent OnCelebrationChanged;

    private InventoryTracker m_Tracker;

    public bool ContainsNovelty { get; private set; }


    void Awake()
    {
        BallSkins = Resources.LoadAll<BallSkinData>("Customization/Balls");
        TeamColors = Resources.LoadAll<TeamColorData>("Customization/Colors");
        PlayerSkins = Resources.LoadAll<PlayerSkinData>("Customization/Players");
        Celebrations = Resources.LoadAll<CelebrationData>("Customization/Celebrations");

        // Items holds balls, then colors, then player skins, then celebrations.
        Items = new List<UnlockableData>(BallSkins.Length + TeamColors.Length + Celebrations.Length + PlayerSkins.Length);
        Items.AddRange(BallSkins);
        Items.AddRange(TeamColors);
        Items.AddRange(PlayerSkins);
        Items.AddRange(Celebrations);

        foreach (var _Item in Items)
        {
            // Each item loads its own state before novelty is first checked below.
            _Item.Load();
        }

        string[] _CategoryNames = Enum.GetNames(typeof(ShopView.EShopCategory));
        m_EquippedItems = new List<PersistentVariable<int>>();
        for (int _CategoryIndex = 0; _CategoryIndex < _CategoryNames.Length; _CategoryIndex++)
        {
            string _PersistentVariableKey = _CategoryNames[_CategoryIndex] + c_KeySuffix;
            // The default of 0 equips the first entry of each category's array when nothing is
            // stored.
            m_EquippedItems.Add(new PersistentVariable<int>(_PersistentVariableKey, 0));
        }
        m_Tracker = new InventoryTracker();
        m_Tracker.StartTracking();
        ContainsNovelty = CheckForNovelty();
        // The event is static, so OnDestroy unsubscribes from it.
        UnlockableData.OnItemNoveltyChanged += OnItemNoveltyChanged;
    }

    void Start()
    {
        m_Tracker.CheckForDayChange();
        m_Tracker.CheckDays();

    }

    void OnDestroy()
    {
        UnlockableData.OnItemNoveltyChanged -= OnItemNoveltyChanged;
    }

    void OnItemNoveltyChanged()
    {
        ContainsNovelty = CheckForNovelty();
    }

    private bool CheckForNovelty()
    {
        // The loop stops at the first item with Novelty set, and an empty list gives false.
        foreach (var _Item in Items)
        {
            if (_Item.Novelty)
            {
                return true;
            }
        }
        return false;
    }

    public void Equip(ShopView.EShopCategory _Category, int _ID)
    {
        // Equipping the id that is already equipped does nothing, with no tracking, save or
        // preview event.
        if(m_EquippedItems[(int)_Category].Value != _ID)
        {
            // _ID indexes the category's array and must be within its bounds.
            TrackingManager.Instance.TrackEquipItem(GetCategoryData(_Category)[_ID]);
            m_EquippedItems[(int)_Category].Value = _ID;
            ResetPreview(_Category);
        }
    }

    public void ResetPreview(ShopView.EShopCategory _Category)
    {
        // This restores the equipped item after another item has been previewed.
        Preview(_Category, GetEquippedID(_Category));
    }

    public void Preview(ShopView.EShopCategory _Category, int _ID)
    {
        // An event is raised only when it has subscribers, and a category outside these four
        // raises nothing.
        switch (_Category)
        {
            case ShopView.EShopCategory.COLOR:
                if (OnTeamColorChanged != null)
                {
                    OnTeamColorChanged(GetTeamColor(_ID));
                }
                break;
            case ShopView.EShopCategory.CELEBRATION:
                if (OnCelebrationChanged != null)
                {
                    OnCelebrationChanged(GetCelebration(_ID));
                }
                break;
            case ShopView.EShopCategory.BALL:
                if (OnBallSkinChanged != null)
                {
                    OnBallSkinChanged(GetBallSkin(_ID));
                }
                break;
            case ShopView.EShopCategory.SKIN:
                if (OnPlayerSkinChanged != null)
                {
                    OnPlayerSkinChanged(GetPlayerSkin(_ID));
                }
                break;
        }
    }

    public int GetEquippedID(ShopView.EShopCategory _Category)
    {
        return m_EquippedItems[(int)_Category].Value;
    }

    public UnlockableData[] GetCategoryData(ShopView.EShopCategory _Category)
    {
        switch (_Category)
        {
            case ShopView.EShopCategory.COLOR:
                return TeamColors;
            case ShopView.EShopCategory.CELEBRATION:
                return Celebrations;
            case ShopView.EShopCategory.BALL:
                return BallSkins;
            case ShopView.EShopCategory.SKIN:
                return PlayerSkins;
            default:
                return null;
        }
    }

    public TeamColorData GetPlayerTeamColor()
    {
        return GetTeamColor(GetEquippedID(ShopView.EShopCategory.COLOR));
    }

    public TeamColorData GetTeamColor(int _ID)
    {
        return TeamColors[_ID];
    }

    public TeamColorData GetOpponentTeamColor()
    {
        // Working on a copy keeps the removals below from touching TeamColors.
        List<TeamColorData> _AvailableColors = TeamColors.ToList();

        int _PlayerColorIndex = GetEquippedID(ShopView.EShopCategory.COLOR);

        // The equipped color is removed by index, and then every color in its non-empty family is
        // removed. At least one color outside that family must remain, or indexing the empty list
        // throws.
        _AvailableColors.RemoveAt(_PlayerColorIndex);

        var _PlayerColorFamily = GetPlayerTeamColor();
        if (!string.IsNullOrEmpty(_PlayerColorFamily.m_ColorFamily))
        {
            _AvailableColors.RemoveAll(
                x => string.Equals(_PlayerColorFamily.m_ColorFamily, x.m_ColorFamily)
            );
        }

        // The integer Range excludes its maximum, so the index is always valid for a non-empty
        // list.
        int _RandomIndex = UnityEngine.Random.Range(0, _AvailableColors.Count);

        return _AvailableColors[_RandomIndex];

    }

    public BallSkinData GetBallSkin()
    {
        return GetBallSkin(GetEquippedID(ShopView.EShopCategory.BALL));
    }

    public BallSkinData GetBallSkin(int _ID)
    {
        return BallSkins[_ID];
    }

    public CelebrationData GetCelebration()
    {
        return GetCelebration(GetEquippedID(ShopView.EShopCategory.CELEBRATION));
    }

    public CelebrationData GetCelebration(int _ID)
    {
        return Celebrations[_ID];
    }

    public PlayerSkinData GetPlayerSkin()
    {
        return GetPlayerSkin(GetEquippedID(ShopView.EShopCategory.SKIN));
    }

    public PlayerSkinData GetPlayerSkin(int _ID)
    {
        return PlayerSkins[_ID];
    }

    public PlayerSkinData GetRandomTeamSkin()
    {
        // The pick may be any skin, including the equipped one.
        int _RandomIndex = UnityEngine.Random.Range(0, PlayerSkins.Length);

        return PlayerSkins[_RandomIndex];
    }
}
