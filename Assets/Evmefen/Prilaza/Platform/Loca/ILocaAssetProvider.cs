/*
 * Returns translation TextAssets for a culture, optionally from a given AssetBundle, and checks
 * whether a language exists.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Loca
{
    public interface ILocaAssetProvider
    {
        TextAsset[] Get(CultureInfoWrapper culture);
        TextAsset[] Get(CultureInfoWrapper culture, AssetBundle bundle);
        bool HasLanguage(string locaKey);
    }
}
