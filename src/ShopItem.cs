/*
 * Draws one shop slot from an UnlockableData and sends clicks to the ShopView, which owns the
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of the shop: its icon, lock, novelty, and how it unlocks.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public Image m_Icon;
    public GameObject m_Lock;
    public GameObject m_Novelty;
    public GameObject m_Selection;
    public Text m_Description;

    public void Show(UnlockableData _Data, bool _IsEquipped, bool _IsSelected)
    {
        gameObject.SetActive(true);
        _Data.Show(m_Icon);
        m_Lock.SetActive(!_Data.Unlocked);
        m_Novelty.SetActive(_Data.Novelty);
        m_Selection.SetActive(_IsSelected);

        if (_Data.Unlocked)
        {
            // An unlocked item shows EQUIPPED or its key. A locked one shows its progress against
            // its goal: progress 2.7 of goal 5 reads 2/5.
            m_Description.text = _IsEquipped ? "EQUIPPED" : _Data.m_Key;
        }
        else
        {
            m_Description.text = _Data.m_UnlockDescription + " " + Mathf.FloorToInt(_Data.Progress) + "/" + Mathf.RoundToInt(_Data.m_UnlockingGoal);
        }
    }

    public void OnClick()
    {
        SingletonMB<ShopView>.Instance.OnItemButton(this);
    }
}
