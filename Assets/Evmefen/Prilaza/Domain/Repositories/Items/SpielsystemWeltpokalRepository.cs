/*
 * Formation repository for the world cup team. It follows the base flow of Set but sends a world
 * cup formation command in its place. Best-guess lineups use only players not in training whose
 * Sperrzeit is zero or less. As in the base class, selecting the formation that is already current
 * does nothing, and the callback is optional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class SpielsystemWeltpokalRepository : SpielsystemRepository, ISpielsystemWeltpokalRepository
    {
        public override void Set(long spielsystemId, Action<bool> callback)
        {
            if (CurrentSetItem.Data != null && CurrentSetItem.Data.Id == spielsystemId)
            {
                return;
            }
            var updateRequest = new ChangeSpielsystemRequest { SpielsystemId = spielsystemId };
            var command = new SetWeltpokalSpielsystemCommand(updateRequest);
            // When the server accepts, its lineup replaces the local guess written below. On
            // failure the guess stays and an HTTP error event is raised.
            command.Callback = (result) =>
            {
                if (result.IsSuccessful)
                {
                    this.FussballspielerAufstellungRepository.SetCache(result.Aufstellung);
                }
                else
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }
            };

            CommandPipeline.Add(command);

            SetNewSelected(spielsystemId);

            if (spielsystemId != 0)
            {
                var fussballspielerList = GetFussballspieler();
                // Players with a Sperrzeit above zero are left out of the guess.
                fussballspielerList = fussballspielerList.Where(x => x.Sperrzeit <= 0).ToList();
                var aufstellung = TeamHelper.GetBestGuessAufstellung(fussballspielerList, IoC.Get<IDataPackageRepository>().GetSpielsystem(spielsystemId));
                FussballspielerAufstellungRepository.SetCache(aufstellung);
            }
            else
            {
                FussballspielerAufstellungRepository.SetCache(new Dictionary<Fussballspielerposition, System.Guid>());
            }

            IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.SpielsystemChanged);
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>
        /// Players in training are removed here, before Set applies its Sperrzeit filter.
        /// </summary>
        protected override List<Fussballspieler> GetFussballspieler()
        {
            return IoC.Get<IFussballspielerRepository>().GetAllNotInTraining().ToList();
        }
    }
}
