/*
 * Formation repository for the default team setup. It always resolves the lineup to update from
 * the container's default lineup repository, and it builds best-guess lineups from every player
 * the player repository returns.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class SpielsystemDefaultRepository : SpielsystemRepository, ISpielsystemDefaultRepository
    {
        protected override IFussballspielerAufstellungRepository FussballspielerAufstellungRepository
        {
            get { return IoC.Get<IFussballspielerDefaultAufstellungRepository>(); }
        }

        protected override List<Fussballspieler> GetFussballspieler()
        {
            return IoC.Get<IFussballspielerRepository>().GetAll().ToList();
        }
    }
}
