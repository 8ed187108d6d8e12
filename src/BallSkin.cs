/*
 * One ball skin among several: it stays active only while its m_SkinID matches the inventory's
 * selected skin, and turns its trail on or off when Ball raises OnTrailEnable.
 */
using DG.Tweening;
using UnityEngine;

[DefaultExecutionOrder( 10 )]
public class BallSkin : MonoBehaviour
{
    public int m_SkinID = 0;
    private TrailRenderer m_TrailRenderer;
    private Ball m_Ball;

    private void Awake()
    {
        InventoryManager _Inventory = SingletonMB<InventoryManager>.Instance;
        _Inventory.OnBallSkinChanged += OnBallSkinChanged;

        this.gameObject.SetActive(SingletonMB<InventoryManager>.Instance.GetBallSkin().m_SkinID == this.m_SkinID);
        
        this.m_TrailRenderer = this.GetComponentInChildren<TrailRenderer>();

        m_Ball = SingletonMB<Ball>.Instance;
        m_Ball.OnTrailEnable += ActivateTrail;
    }

    private void OnBallSkinChanged( BallSkinData _Data )
    {
        this.gameObject.SetActive( _Data.m_SkinID == m_SkinID );
    }

    public void ActivateTrail( bool _IsActive)
    {
        // Clearing on disable drops old trail points, so re-enabling after a teleport starts a
        // fresh trail.
        if (!_IsActive)
            this.m_TrailRenderer.Clear();

        this.m_TrailRenderer.enabled = _IsActive;
    }
}
