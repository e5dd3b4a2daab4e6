/*
 * Friendly-match version of the lineup system repository. It fixes the type to Friendly, resolves
 * the friendly lineup repository from IoC on each access, and builds its candidates from a fresh
 * ToList copy of the players not in training.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;


namespace Evmefen.Prilaza.Domain.Repositories.Items
{
	public class SpielsystemFriendlyRepository : SpielsystemRepository, ISpielsystemFriendlyRepository
	{
		public SpielsystemFriendlyRepository()
		{
		}

		protected override AufstellungType AufstellungType
		{
			get { return AufstellungType.Friendly; }
		}

		protected override IFussballspielerAufstellungRepository FussballspielerAufstellungRepository
		{
			get { return IoC.Get<IFussballspielerFriendlyAufstellungRepository>(); }
		}

		protected override List<Fussballspieler> GetFussballspieler()
		{
			return IoC.Get<IFussballspielerRepository>().GetAllNotInTraining().ToList();
		}
	}
}
