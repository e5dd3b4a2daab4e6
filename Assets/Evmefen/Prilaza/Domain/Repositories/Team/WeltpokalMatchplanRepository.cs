/*
 * Requests the world cup match plan through the command pipeline. When the callback delivers it,
 * the plan's game system id and lineup are written into their respective world cup repository
 * caches.
 */
using Evmefen.Prilaza.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class WeltpokalMatchplanRepository : IWeltpokalMatchplanRepository
    {
        public void Refresh()
        {
            IoC.Get<ICommandPipeline>().Add(new GetWeltpokalMatchplanCommand(ReceivedMatchplan));
        }

        private void ReceivedMatchplan(Matchplan matchplan)
        {
            IoC.Get<ISpielsystemWeltpokalRepository>().SetCache(matchplan.SpielsystemId);
            IoC.Get<IFussballspielerWeltpokalAufstellungRepository>().SetCache(matchplan.Aufstellung);
        }
    }
}
