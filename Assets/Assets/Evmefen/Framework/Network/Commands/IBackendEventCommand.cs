/*
 * Contract for a command that carries the backend event it belongs to.
 */
using Evmefen.Shared.Entities;

namespace Assets.Evmefen.Framework.Network.Commands
{
    public interface IBackendEventCommand
    {
        BackendEvent BackendEvent { get; }
    }
}
