/*
 * Declares two enums: three ad unit formats, and mediation choices including None.
 */
namespace Dradeno.Sauce.Internal.Ads
{
    public enum AdUnitType
    {
        Banner,
        Interstitial,
        RewardedVideo
    }

    public enum MediationType
    {
        None,
        Mopub
    }
}
