/*
 * Loads flag sprites by asset name from the Unity AssetBundle passed to the constructor. LoadAsset
 * returns null when no sprite has that name.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Flags
{
    public class FlagAssetBundle : IFlagAssetBundle
    {
        private readonly AssetBundle assetBundle;

        public FlagAssetBundle(AssetBundle assetBundle)
        {
            this.assetBundle = assetBundle;
        }

        public Sprite GetIcon(string name)
        {
            return this.assetBundle.LoadAsset<Sprite>(name);
        }
    }
}
