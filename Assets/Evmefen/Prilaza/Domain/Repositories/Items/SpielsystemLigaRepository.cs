/*
 * Formation repository for a single league match day. It sends the chosen formation together with
 * its Spieltag to the server and updates the paired lineup repository at once. Init must run
 * before Set, because it stores the day and the lineup repository that Set writes to. Best-guess
 * lineups are built only from players not in training whose Sperrzeit is zero or less.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using Action = System.Action;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class SpielsystemLigaRepository : SpielsystemRepository
    {
        public int Spieltag { get; set; }

        /// <summary>
        /// Unlike the base Set, this has no early return when the id equals the current one. It
        /// also invokes the callback without a null check, so the callback must not be null.
        /// </summary>
        public override void Set(long spielsystemId, Action<bool> callback)
        {
            var updateRequest = new ChangeLigaSpielsystemRequest { SpielsystemId = spielsystemId, Spieltag = Spieltag };

            IoC.Get<ICommandPipeline>().Add(new SetLigaSpielsystemCommand(updateRequest, (result) =>
            {
                // Once the command succeeds, the server's lineup replaces the local best guess. On
                // failure the best guess stays and an HTTP error event is raised.
                if (result.IsSuccessful)
                {
                    this.FussballspielerAufstellungRepository.SetCache(result.Aufstellung);
                }
                else
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }
            }));

            // The selection and lineup are updated locally before the server answers, and the
            // callback reports true whatever the later result.
            SetNewSelected(spielsystemId);

            if (spielsystemId != 0)
            {
                var fussballspielerList = GetFussballspieler().Where(x => x.Sperrzeit <= 0).ToList();
                var aufstellung = TeamHelper.GetBestGuessAufstellung(fussballspielerList, IoC.Get<IDataPackageRepository>().GetSpielsystem(spielsystemId));
                FussballspielerAufstellungRepository.SetCache(aufstellung);
            }
            else
            {
                FussballspielerAufstellungRepository.SetCache(new Dictionary<Fussballspielerposition, Guid>());
            }
            
            IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.SpielsystemChanged);
            callback(true);
        }

        /// <summary>
        /// Links this repository to its match day and lineup repository; the Spieltag set here goes
        /// into every request that Set sends.
        /// </summary>
        public void Init(int spieltag, IFussballspielerAufstellungRepository aufstellung)
        {
            this.Spieltag = spieltag;
            this.FussballspielerAufstellungRepository = aufstellung;
        }

        protected override List<Fussballspieler> GetFussballspieler()
        {
            return IoC.Get<IFussballspielerRepository>().GetAllNotInTraining().ToList();
        }
    }
}
