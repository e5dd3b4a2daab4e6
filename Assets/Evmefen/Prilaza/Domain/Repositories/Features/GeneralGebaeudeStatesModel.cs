/*
 * Value type bundling a GeneralGebaeudeState, an instance id and a unique id, so assignment copies
 * all three fields.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public struct GeneralGebaeudeStatesModel
    {
        public GeneralGebaeudeState State;
        public long GebaeudeInstanceId;
        public string UniqueId;
    }
}
