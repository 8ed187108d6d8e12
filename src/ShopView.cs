/*
 * Runs the shop screen while the phase machine is in SHOP. m_Selected is one index shared by the
 * slot list and the category's data array. ChangeCategory sets it to the equipped item and
 * OnItemButton sets it to the clicked slot. RefreshItems, called after every change, draws the
 * slots and the buy button from it. Choices go to InventoryManager as previews, and unlocked ones
 * also as equips. OnBackButton drops every preview before returning to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Dradeno.LevelViews;

/// <summary>
/// The shop: one category of unlockable items at a time. Choosing an item previews it, and equips it
/// when it is unlocked; a locked item is bought with currency or unlocked by a rewarded video.
/// </summary>
public class ShopView : View<ShopView>
{
    public enum EShopCategory
    {
        COLOR,
        BALL,
        SKIN,
        CELEBRATION
    }

    /// <summary>
    /// Passes the new category first, then the previous one.
    /// </summary>
    public UnityAction<EShopCategory, EShopCategory> OnShopCategoryChange = delegate { };

    public List<ShopCategoryButton> m_CategoryButtons;
    public List<ShopItem> m_Items;
    public GameObject m_BuyButton;
    public Text m_BuyText;
    public Text m_InfoText;

    /// <summary>
    /// Starts as COLOR, the first enum value, and is kept between visits, so the shop reopens on
    /// the last category shown.
    /// </summary>
    private EShopCategory m_Category;
    /// <summary>
    /// Must stay within the category's data length, because SelectedItem indexes the array
    /// directly.
    /// </summary>
    private int m_Selected;
    private InventoryManager m_Inventory;
    private UserInfo m_UserInfo;

    protected override void Awake()
    {
        base.Awake();
        m_Inventory = SingletonMB<InventoryManager>.Instance;
        m_UserInfo = SingletonMB<UserInfo>.Instance;
    }

    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.SHOP)
        {
            Show();
            // Forced, because m_Category already equals the category shown last time and would
            // otherwise return early.
            ChangeCategory(m_Category, true);
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Shows the category's items with the equipped one chosen. The same category is shown again
    /// only when _Force is set.
    /// </summary>
    public void ChangeCategory(EShopCategory _Category, bool _Force)
    {
        if (_Category == m_Category && !_Force)
        {
            return;
        }
        EShopCategory l_Old = m_Category;
        m_Category = _Category;
        // Each category opens with its equipped item chosen, not the last one clicked.
        m_Selected = m_Inventory.GetEquippedID(_Category);
        m_InfoText.text = string.Empty;

        // Slots are drawn before the Novelty flags are cleared, so new items still show their
        // novelty mark this once.
        RefreshItems();
        foreach (UnlockableData l_Item in m_Inventory.GetCategoryData(_Category))
        {
            l_Item.Novelty = false;
        }
        foreach (ShopCategoryButton l_Button in m_CategoryButtons)
        {
            l_Button.SetActive(l_Button.m_Category == _Category);
            // This runs after the clearing, so the open category's button shows no novelty.
            l_Button.SetNovelty(HasNovelty(l_Button.m_Category));
        }

        m_Inventory.Preview(_Category, m_Selected);
        OnShopCategoryChange.Invoke(_Category, l_Old);
    }

    public void OnItemButton(ShopItem _Item)
    {
        // The slot's position in m_Items serves as the item index, so slots and data must share
        // the same order.
        m_Selected = m_Items.IndexOf(_Item);
        m_InfoText.text = string.Empty;
        m_Inventory.Preview(m_Category, m_Selected);
        // A locked item is only previewed, and stays selected so the buy button can act on it.
        if (SelectedItem.Unlocked)
        {
            m_Inventory.Equip(m_Category, m_Selected);
        }
        RefreshItems();
    }

    public void OnBuyButton()
    {
        UnlockableData l_Item = SelectedItem;
        if (l_Item.Unlocked)
        {
            return;
        }

        if (l_Item.m_UnlockingMethod == UnlockableData.EUnlockingMethod.CURRENCY)
        {
            // The goal is the price for currency items, rounded: a goal of 149.6 costs 150.
            int l_Price = Mathf.RoundToInt(l_Item.m_UnlockingGoal);
            if (m_UserInfo.Currency < l_Price)
            {
                m_InfoText.text = "NOT ENOUGH CURRENCY";
                return;
            }
            m_UserInfo.Currency -= l_Price;
        }
        l_Item.Buy();

        // Buy runs for every unlocking method, so whether the item is now unlocked is checked here
        // rather than assumed.
        if (l_Item.Unlocked)
        {
            l_Item.Novelty = false;
            m_Inventory.Equip(m_Category, m_Selected);
        }
        RefreshItems();
    }

    /// <summary>
    /// The previews go back to what is equipped, and the menu comes back.
    /// </summary>
    public void OnBackButton()
    {
        // Every category is reset, not only the open one, since each may hold a preview.
        foreach (EShopCategory l_Category in System.Enum.GetValues(typeof(EShopCategory)))
        {
            m_Inventory.ResetPreview(l_Category);
        }
        m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
    }

    private UnlockableData SelectedItem { get { return m_Inventory.GetCategoryData(m_Category)[m_Selected]; } }

    private bool HasNovelty(EShopCategory _Category)
    {
        foreach (UnlockableData l_Item in m_Inventory.GetCategoryData(_Category))
        {
            if (l_Item.Novelty)
            {
                return true;
            }
        }
        return false;
    }

    private void RefreshItems()
    {
        UnlockableData[] l_Data = m_Inventory.GetCategoryData(m_Category);
        int l_Equipped = m_Inventory.GetEquippedID(m_Category);
        // Slots beyond the category's data are hidden, and data beyond the slot count is never
        // shown.
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (i < l_Data.Length)
            {
                m_Items[i].Show(l_Data[i], i == l_Equipped, i == m_Selected);
            }
            else
            {
                m_Items[i].gameObject.SetActive(false);
            }
        }

        UnlockableData l_Selected = SelectedItem;
        // Only currency and watch-ad items get a button; other locked items show none.
        bool l_CanBuy = !l_Selected.Unlocked && (l_Selected.m_UnlockingMethod == UnlockableData.EUnlockingMethod.CURRENCY || l_Selected.m_UnlockingMethod == UnlockableData.EUnlockingMethod.WATCH_AD);
        m_BuyButton.SetActive(l_CanBuy);
        // The text is set even when the button is hidden.
        m_BuyText.text = l_Selected.m_UnlockingMethod == UnlockableData.EUnlockingMethod.CURRENCY ? Mathf.RoundToInt(l_Selected.m_UnlockingGoal).ToString() : "WATCH AD";
    }
}
