/*
 * Base repository for the selected formation, built on an inventory stack repository fed by owned
 * formations and the data package's formation list. Set queues a server command, selects the new
 * formation at once, writes a best-guess lineup from GetFussballspieler into the linked lineup
 * repository, raises a formation-changed event and reports success. If the command succeeds, the
 * server's lineup later overwrites the guess. Subclasses choose which players are eligible and may
 * override Set to send a different command. The lineup repository must be linked, through Init or
 * a subclass, before Set runs.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Action = System.Action;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public abstract class SpielsystemRepository : BaseItemInventarStackRepository<Spielsystem>, ISpielsystemRepository
    {
        protected abstract List<Fussballspieler> GetFussballspieler();
        
        public SpielsystemRepository() : base(IoC.Get<IInventarRepository>().GetAllSpielsystem, IoC.Get<IDataPackageRepository>().GetAllSpielsystem)
        {
        }

        protected virtual IFussballspielerAufstellungRepository FussballspielerAufstellungRepository { get; set; }

        public Spielsystem GetCurrent()
        {
            return CurrentSetItem.Data;
        }

        public virtual void Set(long spielsystemId, Action<bool> callback)
        {
            // Selecting the formation already in use does nothing: no command is sent, no event
            // fires and the callback is not called.
            if (CurrentSetItem.Data != null && CurrentSetItem.Data.Id == spielsystemId)
            {
                return;
            }
            var updateRequest = new ChangeSpielsystemRequest { SpielsystemId = spielsystemId };
            var command = new SetSpielsystemCommand(updateRequest);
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

            // An id of 0 clears the selection, so the lineup is emptied rather than guessed.
            if (spielsystemId != 0)
            {
                var fussballspielerList = GetFussballspieler();
                var aufstellung = TeamHelper.GetBestGuessAufstellung(fussballspielerList, IoC.Get<IDataPackageRepository>().GetSpielsystem(spielsystemId));
                FussballspielerAufstellungRepository.SetCache(aufstellung);
            }
            else
            {
                FussballspielerAufstellungRepository.SetCache(new Dictionary<Fussballspielerposition, Guid>());
            }

            IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.SpielsystemChanged);
            // The callback is optional here and always receives true, since it runs before the
            // server responds.
            if (callback != null)
            {
                callback(true);
            }
        }

        public virtual void Init(IFussballspielerAufstellungRepository aufstellungRepro)
        {
            this.FussballspielerAufstellungRepository = aufstellungRepro;
        }

        public void SetCache(long spielsystemId)
        {
            this.SetCacheInternal(spielsystemId);
        }

        private void GetCurrent(Action<Spielsystem> callback)
        {
            if (!CurrentSetItem.HasCachedData)
            {
                // Only when no formation is cached does a command fetch the current id and resolve
                // it through the data package.
                CommandPipeline.Add(new GetSpielsystemCommand(id => { CurrentSetItem.Data = DataPackageRepository.GetSpielsystem(id); }));
            }

            // Queued after the possible fetch command, so the callback runs once the pipeline
            // reaches this point and reads whatever CurrentSetItem then holds.
            CommandPipeline.Add(new ActionCommand(() => callback(CurrentSetItem.Data)));
        }
    }
}
