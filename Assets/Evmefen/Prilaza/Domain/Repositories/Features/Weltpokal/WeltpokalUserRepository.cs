/*
 * Keeps the signed-in player's world-cup state in memory and turns player actions into backend
 * commands. SetCache installs the user, while reward claims, season end and extra-game purchases
 * are queued on the command pipeline. Their response callbacks update the cached user, the
 * opponent repository, inventory and resources before publishing events for the UI. Two flags
 * track whether the post-match bar and lootbox animations may play, and AddSpielbericht resets
 * them after each recorded match.
 */
using System;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
    public class WeltpokalUserRepository : IWeltpokalUserRepository
    {
        public WeltpokalUser User { get; set; }

        /// <summary>
        /// Looked up from the world-cup configuration by the user's stage id on each access, and
        /// null while no user is cached.
        /// </summary>
        public WeltpokalStufe Stufe
        {
            get
            {
                return User != null ? IoC.Get<IDataPackageRepository>().GetWeltpokalKonfiguration().GetStufe(User.WeltpokalStufeId) : null;
            }
        }

        public ICommandPipeline CommandPipeline
        {
            get
            {
                return IoC.Get<ICommandPipeline>();
            }
        }

        Action<WeltpokalGegenspieler> callbackForGegegenspieler;

        #region Game

        private bool AfterBarGameAnimationPlayed { get; set; }
        private bool AfterLootboxGameAnimationPlayed { get; set; }

        #endregion

        #region UserRepo

        /// <summary>
        /// The user must not be null, since its tracking object is read right after it is stored.
        /// </summary>
        public void SetCache(WeltpokalUser user)
        {
            this.User = user;

            // Beim start hier auf "true" setzen um nach erstem spiel auf "false" zu ssetzen
            this.SetAnimationPlayedAfterGamestart(true);
            // The call is made twice because the lootbox flag only turns true when the bar flag
            // was already true. The first call sets bar to true, and the second then sets lootbox
            // to true as well.
            this.SetAnimationPlayedAfterGamestart(true);

            if (this.User.WeltpokalTracking == null)
            {
                // A missing tracking object is replaced with an empty one so the normalisation
                // below has something to read and write.
                this.User.WeltpokalTracking = new WeltpokalTracking();
            }

            // Gleiche ZeitbasisUpdate!
            this.User.WeltpokalTracking.LastPromotion = IoC.Get<IBackendDeltaTimeRepository>().Normalize(User.WeltpokalTracking.LastPromotion);
            this.User.WeltpokalTracking.LastRelegated = IoC.Get<IBackendDeltaTimeRepository>().Normalize(User.WeltpokalTracking.LastRelegated);
        }

        public WeltpokalUserWrapper GetUserWrapper()
        {
            // Resolves a fixed feature building to its unique id and then to the player's
            // instance, whose renovation state goes into the stage wrapper.
            string uniqueId = ((Gebaeude)IoC.Get<IDataPackageRepository>().GetFeatureGebaeude(3L)).UniqueId;
            IGebaeudeRepository gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            long instanceId = gebaeudeRepository.FindInstanceByUniqueId(uniqueId);

            WeltpokalStufeWrapper stufeWrapper = new WeltpokalStufeWrapper(this.Stufe);
            stufeWrapper.WinPoints = IoC.Get<IDataPackageRepository>().GetWeltpokalKonfiguration().WinPoints;
            stufeWrapper.IsFefaGebauedeRenoviert = gebaeudeRepository.IsGebaeudeRenoviert(instanceId);
            return new WeltpokalUserWrapper(this.User, stufeWrapper, IoC.Get<IDataPackageRepository>().GetWeltpokalKonfiguration());
        }

        public void ClaimWeltpokalBelohnung(Action<LootboxContent> callback, int lootboxIndex)
        {
            // Without a callback no claim request is sent at all.
            if (callback == null)
            {
                return;
            }

            var request = new ClaimWeltpokalZielRequest();
            request.WeltpokalZielIndex = lootboxIndex;
            // On response the inventory is updated and the goal is marked claimed before the
            // caller's callback runs, so the caller already sees the claimed state; the events
            // follow afterwards.
            IoC.Get<ICommandPipeline>().Add(new ClaimWeltpokalBelohnungCommand(request, (weltpokalZielBelohnung) => {
                this.UpdateInventar(weltpokalZielBelohnung.LootboxContent);
                this.User.ClaimBelohnung(lootboxIndex);

                callback(weltpokalZielBelohnung.LootboxContent);

                IoC.Get<IPublishSubscribe>().Publish(WeltpokalRepositoryEvents.BelohnungAbgeholt);
                IoC.Get<IPublishSubscribe>().Publish(WeltpokalEvents.UpdateWeltpokalButton);
            }));
        }

        public void BeendeSaison(Action finishedCallback)
        {
            IoC.Get<ICommandPipeline>().Add(new WeltpokalSaisonAbschliessenCommand((gegenspieler) =>
            {
                this.SaisonAbgeschlossen(gegenspieler, finishedCallback);
            }));
        }

        public void BuyZusatzspiel(Action animationCallback)
        {
            IoC.Get<ICommandPipeline>().Add(new ZusatzspielKaufenCommand((gegenspieler) =>
            {
                this.SetGegenspieler(gegenspieler);
                // The count is raised before the wrapper below is built, so resources are reduced
                // using the wrapper of the updated user.
                this.User.AnzahlGekaufteZusatzSpiele += 1;

                // Clears all pending busy indicators once the purchase response has arrived.
                IoC.Get<IBusyNotifier>().SetAllToDone();

                var userWrapper = GetUserWrapper();
                IoC.Get<IResourcesRepository>().Reduce(userWrapper.NextZusatzSpielResource, userWrapper.NextZusatzSpielKosten);
                IoC.Get<IPublishSubscribe>().Publish(WeltpokalRepositoryEvents.ZusatzSpielgekauft);
                if (animationCallback != null)
                {
                    animationCallback();
                }
            }));
        }

        #endregion

        #region Game

        public void SetAnimationPlayedAfterGamestart(bool played)
        {
            // Lootbox is computed from the bar flag's previous value, so two calls with true are
            // needed to set both flags, while one call with false clears both.
            this.AfterLootboxGameAnimationPlayed = played && this.AfterBarGameAnimationPlayed;
            this.AfterBarGameAnimationPlayed = played;
        }

        public bool GetBarAnimationPlayedAfterGamestart()
        {
            return this.AfterBarGameAnimationPlayed;
        }

        public bool GetLootboxAnimationPlayedAfterGamestart()
        {
            return this.AfterLootboxGameAnimationPlayed;
        }

        public void AddSpielbericht(Shared.Entities.Spielbericht spielbericht)
        {
            this.User.AddMatch(IoC.Get<IDataPackageRepository>().GetCache(), spielbericht);
            // Resets both animation flags so the next bar and lootbox animations count as not yet
            // played.
            SetAnimationPlayedAfterGamestart(false);
        }

        #endregion

        #region Private Methods

        private void UpdateInventar(LootboxContent lootboxContent)
        {
            IoC.Get<ILootboxRepository>().ProcessLootboxContent(lootboxContent);
        }

        private void SaisonAbgeschlossen(WeltpokalGegenspieler gegenspieler, Action finishedCallback)
        {
            // A null opponent is treated as a failed request: an HTTP error is published and
            // finishedCallback is not invoked.
            if (gegenspieler == null)
            {
                IoC.Get<IPublishSubscribe>().Publish(CommunicationErrorEvent.HttpError);
                return;
            }

            // The event is tracked before SaisonAbschliessen changes the user, so its properties
            // describe the season just finished.
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.WorldCupFinished, new WeltpokalTrackingProperties(GetUserWrapper()).Init()));
            this.SetGegenspieler(gegenspieler);

            User.SaisonAbschliessen(IoC.Get<IDataPackageRepository>().GetWeltpokalKonfiguration(), IoC.Get<ITime>().GetNow());
            if (finishedCallback != null)
            {
                finishedCallback();
            }

            // These UI events are published only after the caller's callback has run.
            IoC.Get<IPublishSubscribe>().Publish(WeltpokalEvents.UpdateWeltpokalButton);
            IoC.Get<IPublishSubscribe>().Publish(WeltpokalRepositoryEvents.SaisonAbgeschlossen);
        }

        private void SetGegenspieler(WeltpokalGegenspieler gegenspieler)
        {
            // Stores the opponent both on the user and in the opponent repository's cache.
            this.User.WeltpokalGegenspieler = gegenspieler;
            IoC.Get<IGegenspielerRepository>().SetCache(gegenspieler);
        }

        #endregion Private Methods
    }
}
