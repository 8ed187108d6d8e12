// Stand-in for the publisher's SDK facade. The store initialises, has no prices and answers every
// purchase unpaid; premium stays off until EnablePremium. Ads show nothing (no interstitial at all
// once premium) and call back.
using System;
using System.Collections.Generic;
using System.Linq;
using Dradeno.Sauce.Internal;
using UnityEngine.Purchasing;

public static class DradenoSauce
{
    static IPurchaseDelegate s_PurchaseDelegate;
    static bool s_Premium;
    static bool s_Hooked;

    /// <summary> The game's own cohort, as RemoteManager read it from its settings. </summary>
    public static string GetPlayerCohort() => RemoteManager.instance ? RemoteManager.instance.actualCohort ?? string.Empty : string.Empty;

    /// <summary> The store answers on the next frame, as a real store does after its start. </summary>
    public static void RegisterPurchaseDelegate(IPurchaseDelegate _Delegate)
    {
        s_PurchaseDelegate = _Delegate;
        if (!s_Hooked)
        {
            s_Hooked = true;
            UnityEngine.Engine.AddFrameUpdater(() =>
            {
                IPurchaseDelegate l_Pending = s_Pending;
                s_Pending = null;
                l_Pending?.OnInitializeSuccess();
            });
        }
        s_Pending = _Delegate;
    }
    static IPurchaseDelegate s_Pending;

    public static void Purchase(string _ProductId)
    {
        UnityEngine.Engine.Log("[store] " + _ProductId + ": not paid");
        s_PurchaseDelegate?.OnPurchaseFailure(_ProductId, PurchaseFailureReason.PaymentDeclined);
    }

    public static string GetLocalizedProductPrice(string _ProductId) => string.Empty;
    public static void RestorePurchases() { UnityEngine.Engine.Log("[store] restore: nothing to restore"); }
    public static bool IsPremium() => s_Premium;
    public static void EnablePremium() { s_Premium = true; }

    /// <summary> A premium user sees no interstitial; the game goes on all the same. </summary>
    public static void ShowInterstitial(Action _OnDone)
    {
        if (!s_Premium) UnityEngine.Engine.Log("[ads] interstitial shown");
        _OnDone?.Invoke();
    }

    public static void ShowGDPRSettings(Action _OnDone)
    {
        UnityEngine.Engine.Log("[sdk] GDPR settings shown");
        _OnDone?.Invoke();
    }

    public static void TrackCustomEvent(string _Name, Dictionary<string, object> _Arguments)
    {
        UnityEngine.Engine.Log("[tracking] " + _Name + " " + string.Join(", ", _Arguments.Select(_P => _P.Key + "=" + _P.Value)));
    }

    public static void Reset() { s_Premium = false; s_PurchaseDelegate = s_Pending = null; }
}

namespace Dradeno.Sauce.Internal
{
    public interface IPurchaseDelegate
    {
        void OnInitializeSuccess();
        void OnInitializeFailure(InitializationFailureReason _Reason);
        void OnPurchaseComplete(string _ProductId);
        void OnPurchaseFailure(string _ProductId, PurchaseFailureReason _Reason);
    }

    public static class DradenoLog
    {
        public static void Log(string _Tag, string _Message) { UnityEngine.Engine.Log("[" + _Tag + "] " + _Message); }
        public static void LogW(string _Tag, string _Message) { UnityEngine.Engine.Log("[" + _Tag + "] Warning: " + _Message); }
    }
}

namespace Dradeno
{
    /// <summary> The SDK's logger, which shadows UnityEngine.Debug inside the Dradeno namespaces. </summary>
    public static class Debug
    {
        public static void Log(object _Message) { UnityEngine.Debug.Log(_Message); }
        public static void LogWarning(object _Message) { UnityEngine.Debug.LogWarning(_Message); }
    }
}
