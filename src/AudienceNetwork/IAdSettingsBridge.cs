/*
 * Lists the ad settings calls: add a test device, set a URL prefix, mark child-directed.
 */
using AOT;

namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
        void setIsChildDirected(bool childDirected);
    }
}
