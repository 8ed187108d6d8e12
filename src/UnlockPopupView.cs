/*
 * Shows itself on Awake and fires the popup animator's Unlock trigger whenever any UnlockableData
 * changes its unlocked state, unsubscribing from that static event on destroy.
 */
using UnityEngine;
using Dradeno.LevelViews;

public class UnlockPopupView : View<UnlockPopupView>
{
    #region Inspector
    [Header("Unlock Item Popup")]
    public Animator m_UnlockItemPopup;
	#endregion
	
	#region LifeCycle
    protected override void Awake()
    {
        Show();
        UnlockableData.OnDataUnlocked += OnDataUnlocked;
    }

    void OnDestroy()
    {
        UnlockableData.OnDataUnlocked -= OnDataUnlocked;
    }
    #endregion

    void OnDataUnlocked(UnlockableData _Data)
    {
        m_UnlockItemPopup.SetTrigger("Unlock");
    }
}
