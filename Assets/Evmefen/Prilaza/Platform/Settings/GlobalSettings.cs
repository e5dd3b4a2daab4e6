/*
 * Reads global configuration from a JSON text asset under Resources and exposes its fields as
 * read-only properties. The constructor guarantees a non-null backing object, so each property
 * returns either the deserialized value or the default of an empty settings object.
 */
namespace Evmefen.Prilaza.Platform.Settings
{
    using Framework.Core.Debugging;
    using UnityEngine;

    public class GlobalSettings
    {
        private GlobalSettingsJsonObject jsonObject;

        public GlobalSettings(string fileName)
        {
            // Resources.Load returns null when no asset exists at the path, and the as-cast yields
            // null for a non-text asset, so both cases leave jsonObject unset.
            var file = Resources.Load(fileName) as TextAsset;

            if (file != null)
            {
                jsonObject = JsonUtility.FromJson<GlobalSettingsJsonObject>(file.text);
            }

            // Falling back to a fresh object lets every getter run without a null check when no
            // file was found.
            if (jsonObject == null)
            {
                jsonObject = new GlobalSettingsJsonObject();
            }
        }

        public string AssetBundleRequestUrl
        {
            get
            {
                return jsonObject.AssetBundleUrl;
            }
        }

        public string LoginServerUrl
        {
            get
            {
                return jsonObject.LoginServerBaseUrl;
            }
        }

        public string LoginServer2Url
        {
            get
            {
                return jsonObject.LoginServerSecondaryUrl;
            }
        }

        public string LoginProxyServerUrl
        {
            get
            {
                return jsonObject.LoginServerProxyUrl;
            }
        }

        public string AmplitudeApiKey
        {
            get
            {
                return jsonObject.AmplitudeApiKey;
            }
        }

        public string AppsFlyerAppIdAndroid 
        { 
            get
            {
                return jsonObject.AppsflyerAppIdAndroid;
            }
        }

        public string AppsFlyerAppIdIos
        {
            get
            {
                return jsonObject.AppsflyerAppIdIos;
            }
        }
        
        public string AppsFlyerDevKey
        {
            get
            {
                return jsonObject.AppsflyerDevKey;
            }
        }

        public Log.Level LogLevel
        {
            get
            {
                // Outside debug builds the level is fixed at Error whatever the file says, so the
                // configured level only takes effect in debug builds.
                return Debug.isDebugBuild && jsonObject != null ? jsonObject.LogLevel : Log.Level.Error;
            }
        }
    }
}
