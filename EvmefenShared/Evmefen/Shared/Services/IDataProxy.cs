/*
 * Fetches the version and a data package as text, each reported through a callback.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Services {
    public interface IDataProxy {

        void GetVersion(System.Action<Response<EvmefenVersion>> callback);

        void GetPackage(System.Action<Response<string>> callback);
    }
}
