/*
 * On Android, Init only writes the configured AppsFlyer app id to the Unity log.
 */
using Evmefen.Prilaza.Platform.Settings;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Logging
{
    public class AppsFlyerAndroid : AppsFlyerBase
    {
        public override void Init()
        {
            Debug.Log("AppsFlyer: init " + GameSettings.Global.AppsFlyerAppIdAndroid);
        }
    }
}
