// Stand-in for the AssetBundleManager sample's AssetBundleLoadOperation (AssetBundles), a plain stand-in: a coroutine step that ends when done.
using System.Collections;

namespace AssetBundles
{
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }

        public abstract bool IsDone();
    }
}
