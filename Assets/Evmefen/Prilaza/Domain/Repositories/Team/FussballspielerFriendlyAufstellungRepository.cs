/*
 * Binds the shared lineup repository to the Friendly type and resolves the friendly lineup system
 * repository from IoC each time the property is read.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
	public class FussballspielerFriendlyAufstellungRepository : FussballspielerAufstellungRepository,
	                                                            IFussballspielerFriendlyAufstellungRepository
	{
		public FussballspielerFriendlyAufstellungRepository()
		{
		}

		protected override AufstellungType AufstellungType
		{
			get { return AufstellungType.Friendly; }
		}

		protected override ISpielsystemRepository SpielsystemRepository
		{
			get { return Shared.InversionOfControl.IoC.Get<ISpielsystemFriendlyRepository>(); }
		}
	}
}
