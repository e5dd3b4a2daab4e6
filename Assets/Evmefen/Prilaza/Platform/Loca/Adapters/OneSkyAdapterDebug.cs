/*
 * Wraps each Get(key) result in brackets, e.g. "[_X_]".
 */
namespace Evmefen.Prilaza.Platform.Loca.Adapters
{
    public class OneSkyAdapterDebug : OneSkyAdapter
    {
        public override string Get(string key)
        {
            return string.Format("[{0}]", base.Get(key));
        }
    }
}
