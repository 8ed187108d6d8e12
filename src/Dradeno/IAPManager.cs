/*
 * Forwards purchase requests to DradenoSauce and receives its purchase and initialization
 * callbacks after registering itself in Awake. Purchase sends a product id, and the outcome comes
 * back through OnPurchaseComplete or OnPurchaseFailure, which grant rewards and update RewardView.
 * A successful initialization sets initialized and then raises onInitSuccess.
 */
using UnityEngine;
using Dradeno;
using Dradeno.Sauce.Internal;
using UnityEngine.Purchasing;

namespace Dradeno {

/// <summary>
/// IAPManager centralizes the initialization and purchase handling of In App Purchases.
/// </summary>
internal class IAPManager : SingletonMB<IAPManager>, IPurchaseDelegate {

    public event OnInitSuccess onInitSuccess;

    public bool initialized => mInitialized;

    bool mInitialized;


    void Awake() {
        // Keeping the object across scene loads keeps the delegate registered with DradenoSauce
        // reachable for later callbacks.
        DontDestroyOnLoad(gameObject);
        Debug.Log("Registering delegate");
        DradenoSauce.RegisterPurchaseDelegate(this);
    }

    /// <summary>
    /// Starts the purchase of the item designated by the <paramref name="_ProductId"/>.
    /// </summary>
    /// <param name="_ProductId">Product id of the item to be purchased</param>
    public void Purchase(string _ProductId) {
        DradenoLog.Log("IAPManager", "Purchasing " + _ProductId + "...");
        DradenoSauce.Purchase(_ProductId);
    }

    public void OnInitializeSuccess() {
        DradenoLog.Log("IAPManager", "IAP Initialized");
        // The flag is set before the event is raised, so handlers that read initialized see true.
        mInitialized = true;
        if(onInitSuccess != null) {
            onInitSuccess();
        }
    }

    /// <summary>
    /// Failure only logs, so initialized stays false and onInitSuccess is never raised.
    /// </summary>
    public void OnInitializeFailure(InitializationFailureReason reason) {
        DradenoLog.Log("IAPManager", "IAP Initialization failed");
    }

        public void OnPurchaseComplete(string productId) {

        // Ids are compared exactly, and an id matching no branch grants nothing and leaves
        // RewardView unchanged. Each diamond pack adds its amount and shows that same amount; for
        // example, diamond3 adds 2250.
        if(productId.Equals("com.studio.ballmayhem.noads")) {
            DradenoSauce.EnablePremium();
            RewardView.Instance.SetNoAds();
        } else if(productId.Equals("com.studio.ballmayhem.diamond1")) {
            Managers.GameManager.Instance.AddCurrency(450);
            RewardView.Instance.SetReward(450);
        } else if(productId.Equals("com.studio.ballmayhem.diamond2")) {
            Managers.GameManager.Instance.AddCurrency(1050);
            RewardView.Instance.SetReward(1050);
        } else if(productId.Equals("com.studio.ballmayhem.diamond3")) {
            Managers.GameManager.Instance.AddCurrency(2250);
            RewardView.Instance.SetReward(2250);
        } else if(productId.Equals("com.studio.ballmayhem.diamond4")) {
            Managers.GameManager.Instance.AddCurrency(7500);
            RewardView.Instance.SetReward(7500);
        } else if(productId.Equals("com.studio.ballmayhem.diamond5")) {
            Managers.GameManager.Instance.AddCurrency(17500);
            RewardView.Instance.SetReward(17500);
        }
        }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason) {

            DradenoLog.LogW("IAPManager", string.Format("Error while purchasing. Bundle id provided: {0}, reason: {1}", productId, reason));
            // Every failure reason leads to the same failed state in RewardView.
            RewardView.Instance.SetFailed();
        }

    public delegate void OnInitSuccess();

}
}
