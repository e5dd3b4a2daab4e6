/*
 * Holds the global client settings read from JSON: asset and login server URLs, analytics and
 * attribution keys and app IDs, and a log level.
 */
namespace Evmefen.Prilaza.Platform.Settings
{
    using System;
    using Framework.Core.Debugging;

    [Serializable]
    public class GlobalSettingsJsonObject
    {
        public string AssetBundleUrl;
        public string LoginServerBaseUrl;
        public string LoginServerSecondaryUrl;
        public string LoginServerProxyUrl;
        public string AmplitudeApiKey;
        public string AppsflyerAppIdAndroid;
        public string AppsflyerAppIdIos;
        public string AppsflyerDevKey;
        /// <summary>
        /// Starts at Log.Level.Error and keeps that value unless something assigns another.
        /// </summary>
        public Log.Level LogLevel = Log.Level.Error;
    }
}
