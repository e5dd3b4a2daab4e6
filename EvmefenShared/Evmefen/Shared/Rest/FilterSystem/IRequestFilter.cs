/*
 * Transforms outgoing requests and incoming responses, returning the possibly replaced object.
 */
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Rest.FilterSystem
{
    public interface IRequestFilter
    {
        IRequest FilterRequest(IRequest request);
        IResponse FilterResponse(IResponse response);
    }
}
