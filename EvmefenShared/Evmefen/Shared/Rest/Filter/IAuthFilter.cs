/*
 * Request filter that also supplies authorization data as string pairs, can clear it and exposes
 * the current user id.
 */
using System.Collections.Generic;
using Evmefen.Shared.Rest.FilterSystem;

namespace Evmefen.Shared.Rest.Filter
{
    public interface IAuthFilter : IRequestFilter
    {
        Dictionary<string, string> GetAuthorization();
        void ClearAuthorization();
        string UserId { get; }
    }
}
