/*
 * Holds a settable IIdentifier under Data.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Framework.Storage
{
    public interface IIdentifierProvider
    {
        IIdentifier Data { get; set; }
    }
}
