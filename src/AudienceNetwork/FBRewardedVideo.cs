/*
 * Declares rewarded video callback delegates; the internal forms add an int uniqueId to the public
 * parameterless and error forms.
 */
using AOT;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBRewardedVideoAdBridgeCallback();
    internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
}
