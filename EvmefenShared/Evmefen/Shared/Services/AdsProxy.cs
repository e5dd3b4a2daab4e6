/*
 * Declares no members; everything comes from the BackendProxy base.
 */
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Services 
{
    public class AdsProxy : BackendProxy, IAdsProxy 
    {
    }
}
