using AOT;
using UnityEngine;

namespace AudienceNetwork
{
    // Interstitial ad bridge callbacks.
    public delegate void FBInterstitialAdBridgeCallback();
    /// <summary>
    /// The public forms fit the handlers MelreNiaAds assigns; internal ones add uniqueId.
    /// </summary>
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
