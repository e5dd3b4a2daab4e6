/*
 * Returns Unity's device unique identifier as the system info value.
 */
using UnityEngine;

namespace Evmefen.Framework.Platform
{
    public class PritatorSystemInfo : IPritatorSystemInfo
    {
        public string Get()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }
}
