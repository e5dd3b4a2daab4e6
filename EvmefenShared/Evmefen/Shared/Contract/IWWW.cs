/*
 * Sends a typed REST request and hands the typed response to a callback.
 */
using Evmefen.Shared;
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Contract {
	public interface IWWW {
		void SendRequest<TResult, TBody>(Evmefen.Shared.Rest.Request<TBody> request, System.Action<Evmefen.Shared.Rest.Response<TResult>> callback);
	}
}
