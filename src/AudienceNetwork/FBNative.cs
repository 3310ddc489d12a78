/*
 * Declares native ad callback delegates: public forms take no id, internal forms add an int
 * uniqueId. Also lists the two native ad kinds.
 */
using AOT;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

    internal enum NativeAdType
    {
        NativeAd,
        NativeBannerAd
    }
}
