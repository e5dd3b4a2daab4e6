// Stand-in for Unity's AssetBundle: there are no bundles, so nothing loads from one.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }

        public string[] GetAllAssetNames()
        {
            return new string[0];
        }
    }
}
