/*
 * Declares ad view callback delegates: public parameterless and error forms, plus internal forms
 * that also take an int uniqueId.
 */
using UnityEngine;
using AOT;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
    public delegate void FBAdViewBridgeErrorCallback(string error);
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
