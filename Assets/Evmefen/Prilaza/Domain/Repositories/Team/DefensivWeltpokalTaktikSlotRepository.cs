/*
 * Sends Weltpokal defensive tactic-slot changes to the server as SetWeltpokalTaktikItemCommand
 * through the command pipeline. The slot cache and the inventory change only after the server
 * confirms. On failure an HTTP communication error event is raised and the callback is never
 * called. Setting a slot hands any previously slotted item back to inventory and takes the new one
 * out. Removing a slot hands the slotted item back.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
	public class DefensivWeltpokalTaktikSlotRepository : DefensivTaktikSlotRepository
	{
		public void Init()
		{

		}

		/// <summary>
		/// The old item is returned to inventory before its slot entry is overwritten, because
		/// overwriting first would lose its id. Example: slot 2 holds 17 and 42 is set, so one 17
		/// is added back, 42 is stored, then 42 is removed from inventory.
		/// </summary>
		public override void SetTaktik(int slotId, long taktikItemId, Action<bool> callback)
		{
			ChangeTaktikItemRequest request = GetTaktikItemRequest(slotId, taktikItemId);

			IoC.Get<ICommandPipeline>().Add(new SetWeltpokalTaktikItemCommand(request, (bool isSuccessful) =>
			                      {
				                      if (!isSuccessful)
				                      {
					                      IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
					                      return;
				                      }

				                      if (!cache.Data.ContainsKey(slotId))
				                      {
					                      cache.Data.Add(slotId, taktikItemId);
				                      }
				                      else
				                      {
					                      string id = ItemHelper.BuildUniqueId(this.GetEntityType(), cache.Data[slotId]);
					                      IoC.Get<IInventarRepository>().Add(id, 1);
					                      cache.Data[slotId] = taktikItemId;
				                      }

				                      // Runs whether or not the slot was empty, so on success the
				                      // placed item always leaves inventory.
				                      IoC.Get<IInventarRepository>().Remove(this.GetEntityType(), taktikItemId);
				                      callback(true);
			                      }));
		}

		public override void RemoveTaktik(int slotId, Action<bool> callback)
		{
			// Removal reuses the same Weltpokal command, with item id 0 in the request.
			var request = GetTaktikItemRequest(slotId, 0L);

			IoC.Get<ICommandPipeline>().Add(new SetWeltpokalTaktikItemCommand(request, (isSuccessful) =>
			                                                                          {
				                                                                          if (!isSuccessful)
				                                                                          {
					                                                                          IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
					                                                                          return;
				                                                                          }

				                                                                          // An empty slot gives nothing back to inventory but
				                                                                          // still reports success.
				                                                                          if (cache.Data.ContainsKey(slotId))
				                                                                          {
					                                                                          string id = ItemHelper.BuildUniqueId(this.GetEntityType(), cache.Data[slotId]);
					                                                                          IoC.Get<IInventarRepository>().Add(id, 1);
					                                                                          cache.Data.Remove(slotId);
				                                                                          }

				                                                                          // Unlike SetTaktik, a null callback is tolerated
				                                                                          // here.
				                                                                          if (callback != null)
				                                                                          {
					                                                                          callback(true);
				                                                                          }
			                                                                          }));
		}
	}
}
