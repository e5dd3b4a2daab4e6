/*
 * A lineup repository for one league matchday. Init stores the Spieltag and the spielsystem, and
 * Set sends each change with that Spieltag.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class FussballspielerLigaAufstellungRepository : FussballspielerAufstellungRepository
    {
	    public int Spieltag { get; set; }

	    public void Init(int spieltag, ISpielsystemRepository spielsystemRepository)
	    {
		    Spieltag = spieltag;
		    SpielsystemRepository = spielsystemRepository;
	    }

		/// <summary>
		/// Uses the base pattern: the cache is updated and the callback gets true before the server
		/// answers. A false result only raises the HTTP error event and does not undo the cache
		/// change.
		/// </summary>
		public override void Set(Guid fussballspielerId, Fussballspielerposition position, Action<bool> callback)
		{
			var request = new ChangeFussballspielerLigaAufstellungRequest();
			request.Fussballspieler = fussballspielerId;
			request.Position = position;
			request.Spieltag = Spieltag;

			CommandPipeline.Add(new SetLigaAufstellungCommand(request, delegate(bool result)
			{
				if (!result)
				{
					IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
				}
			}));

			SetCache(position, fussballspielerId);

			callback(true);
		}
    }
}
