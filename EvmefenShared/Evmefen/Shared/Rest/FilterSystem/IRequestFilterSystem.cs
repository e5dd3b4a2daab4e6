/*
 * Holds registered filters and runs a request or response through them; Clear removes them.
 */
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Rest.FilterSystem
{
    public interface IRequestFilterSystem
    {
        void RegisterFilter(IRequestFilter filter);
        void Clear();
        IRequest Filter(IRequest request);
        IResponse Filter(IResponse response);
    }
}
