/*
 * Request filter that accepts a FailOverHandler chain to register.
 */
using Evmefen.Shared.FailOver;
using Evmefen.Shared.Rest.FilterSystem;

namespace Evmefen.Shared.Rest.Filter
{
    public interface IFailOverFilter : IRequestFilter
    {
        void RegisterFailOverChain(FailOverHandler handler);
    }
}
