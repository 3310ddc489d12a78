#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace AudienceNetwork
{
    public class SdkVersion
    {
        private const int major = 4;
        private const int minor = 99;
        private const int patch = 3;

        public static string Build => $"{major}.{minor}.{patch}";
    }
}
