// Stand-in for the Audience Network interstitial ad, compiled with the game. There is no ad network
// here: LoadAd reports that an ad loaded, or fails with "No fill" when the host set noFill; Show logs
// the impression, then closes.
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        /// <summary>Set by the host: no ad to fill the next loads.</summary>
        public static bool noFill;

        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
        public FBInterstitialAdBridgeCallback interstitialAdDidClose;

        private readonly string placementId;
        private bool loaded;

        public InterstitialAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            loaded = !noFill;
            if (loaded) InterstitialAdDidLoad?.Invoke();
            else InterstitialAdDidFailWithError?.Invoke("No fill");
        }

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            InterstitialAdWillLogImpression?.Invoke();
            interstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose()
        {
            loaded = false;
        }
    }
}
