/*
 * Handles World Cup lineup changes: a player is placed at a position by sending a command to the
 * server and updating the local cache. The formation lookup is switched to the World Cup formation
 * repository. Set does not wait for the server's reply. It writes the cache and reports success at
 * once, and the command's own handler only raises a communication error if the server rejects the
 * change.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class FussballspielerWeltpokalAufstellungRepository : FussballspielerAufstellungRepository, IFussballspielerWeltpokalAufstellungRepository
    {
        /// <summary>
        /// The property is resolved from the container on every access, so base-class code that
        /// reads it gets the World Cup formations instead of the default ones.
        /// </summary>
        protected override ISpielsystemRepository SpielsystemRepository
        {
            get { return IoC.Get<ISpielsystemWeltpokalRepository>(); }
        }

        public override void Set(Guid fussballspielerId, Fussballspielerposition position, Action<bool> callback)
        {
            var request = new ChangeFussballspielerAufstellungRequest();
            request.Fussballspieler = fussballspielerId;
            request.Position = position;
            // The command's callback handles only the failure case. It neither touches the cache
            // nor calls the caller's callback, so an error shows up only as an HttpError event and
            // the cached position stays as set below.
            CommandPipeline.Add(new SetWeltpokalAufstellungCommand(request, result =>
                                                                            {
                                                                                if (! result.IsSuccessful)
                                                                                {
                                                                                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                                                                                }
                                                                            }));
            // The cache is updated right after the command is queued, not after the result
            // arrives. Callers therefore see the new lineup immediately.
            SetCache(position, fussballspielerId);

            callback(true);
        }
    }
}
