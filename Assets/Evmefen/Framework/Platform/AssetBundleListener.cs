/*
 * Acts on asset bundle loaded events by bundle name and always reports them handled. Missing or
 * failed bundles are ignored. Music and flag data and the sound system prefab are taken from their
 * bundles, which stay loaded. Localization text is read for the current culture and its bundle
 * unloaded, and any other bundle is unloaded straight away.
 */
using AssetBundles;
using Evmefen.Prilaza.Platform.Flags;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Music;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Sound;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
    public class AssetBundleListener : IListener, IListenerEventPayload<AssetBundleLoadedEvent>
    {
        public bool AutoDeregister
        {
            get { return true; }
        }

        public bool IsHandled(AssetBundleLoadedEvent eventPayload)
        {
            string error;
            var assetbundle = AssetBundleManager.GetLoadedAssetBundle(eventPayload.AssetBundleName, out error);

            // A bundle that is absent, failed or has no inner AssetBundle is treated as handled
            // without action.
            if (assetbundle == null || !string.IsNullOrEmpty(error) || assetbundle.m_AssetBundle == null)
            {
                return true;
            }

            switch (eventPayload.AssetBundleName)
            {
                case "musicflags":
                    MusicManager.Instance.SetMusicBundle(new MusicAssetBundle(assetbundle.m_AssetBundle));
                    // Both managers read from the same bundle, so this bundle is not unloaded
                    // here.
                    FlagManager.Instance.SetFlagBundle(new FlagAssetBundle(assetbundle.m_AssetBundle));
                    break;
                case "sounds":
                    // The sound system is instantiated only once and parented under Bootstrap.
                    if (Evmefen.Prilaza.Platform.Sound.SoundSystem.Instance == null)
                    {
                        var soundSystemObject =
                            Object.Instantiate(assetbundle.m_AssetBundle.LoadAsset<GameObject>("SoundSystem"));
                        soundSystemObject.transform.SetParent(Bootstrap.Instance.transform);
                    }
                    break;
                case "loca":

                    var culture = IoC.Get<ICultureProvider>().Get();
                    var textAssets = IoC.Get<ILocaAssetProvider>().Get(culture, assetbundle.m_AssetBundle);
                    
                    // Only the first two text assets returned by the provider are used, in that
                    // order; the bundle is unloaded after the localization update.
                    IoC.Get<ILoca>().Update(textAssets[0], textAssets[1]);
                    AssetBundleManager.UnloadAssetBundle(eventPayload.AssetBundleName);
                    break;
                case "scenes":
                case "assets":
                default:

                    // Named and unknown bundles alike are unloaded as soon as their load is
                    // reported.
                    AssetBundleManager.UnloadAssetBundle(eventPayload.AssetBundleName);
                    break;
            }
            return true;
        }
    }
}
