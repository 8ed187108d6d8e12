/*
 * Tab button for one shop category: clicking asks the ShopView singleton, cached in Awake, to
 * switch to this category, while SetActive swaps the icon sprite and SetNovelty toggles a badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCategoryButton : MonoBehaviour
{
    public ShopView.EShopCategory m_Category;
    public Image m_Icon;
    public GameObject m_NoveltyIcon;
    public Color m_ActiveColor;
    public Color m_InactiveColor;
    public Sprite m_ActiveSprite;
    public Sprite m_InactiveSprite;

    private ShopView m_Shop;

    public Button Button { get; protected set; }
    public Image Image { get; protected set; }

    void Awake()
    {
        m_Shop = SingletonMB<ShopView>.Instance;

        Button = GetComponent<Button>();
        Image = GetComponent<Image>();
    }

    public void SetNovelty(bool _Active)
    {
        m_NoveltyIcon.SetActive(_Active);
    }

    public void SetActive(bool _Active)
    {
        m_Icon.sprite = _Active ? m_ActiveSprite : m_InactiveSprite;
    }

    public void Click()
    {
        m_Shop.ChangeCategory(m_Category, false);
    }
}
