/*
 * Fetches match reports through the command pipeline and wraps them with WrapSpielbericht. It also
 * stores in player prefs which report should open at the next start, together with a deadline. It
 * publishes a tracking event about the goal-combo lootbox. Its dependencies are resolved from IoC
 * on each property access.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielberichtFeature;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class SpielberichtRepository : ISpielberichtRepository
    {
        public SpielberichtRepository()
        {
        }
        /// <summary>
        /// Static, so the value is shared by all instances and subclasses.
        /// </summary>
        protected static SpielberichtWrapper latestSpielberichtWrapper;
        
        /// <summary>
        /// Length, in seconds, of the window in which a report set by SetForceSpielbericht is still
        /// shown at start.
        /// </summary>
        private const int AddSecondsForForcingSpielbericht = 120;

        public ICommandPipeline CommandPipeline
        {
            get { return IoC.Get<ICommandPipeline>(); }
        }

        public IGegenspielerRepository GegenspielerRepository
        {
            get { return IoC.Get<IGegenspielerRepository>(); }
        }

        public IPritatorPlayerPrefs PritatorPlayerPrefs
        {
            get { return IoC.Get<IPritatorPlayerPrefs>(); }
        }

        /// <summary>
        /// Returns an empty Guid once the stored deadline has passed. With no deadline stored, the
        /// stored Id is returned as is.
        /// </summary>
        public Guid GetForcedSpielbericht()
        {
            var force = PritatorPlayerPrefs.GetTimeToForceShowSpielberichtAtStart();
            if (force.HasValue && force.Value < DateTime.Now)
            {
                return Guid.Empty;
            }

            return PritatorPlayerPrefs.GetSpielberichtIdToShowAtStart();
        }

        public void SetForceSpielbericht(Guid spielberichtId)
        {

            // An empty Id clears the deadline. Any other Id gets a deadline 120 seconds from now:
            // set at 12:00:00, it is shown until 12:02:00.
            if (spielberichtId == Guid.Empty)
            {
                PritatorPlayerPrefs.SetTimeToForceShowSpielberichtAtStart(null);
            }
            else
            {
                PritatorPlayerPrefs.SetTimeToForceShowSpielberichtAtStart(
                    DateTime.Now.AddSeconds(AddSecondsForForcingSpielbericht));
            }

            PritatorPlayerPrefs.SetSpielberichtToShowAtStart(spielberichtId);
        }

        /// <summary>
        /// The base version starts nothing and immediately calls back with null.
        /// </summary>
        public virtual void StartMatch(Action<SpielberichtWrapper> callback)
        {
            callback(null);
        }


        /// <summary>
        /// The callback fires only when the pipeline runs the command. It receives the wrapped
        /// report, which is bare when the report's Id is empty.
        /// </summary>
        public virtual void Get(Guid spielberichtId, System.Action<SpielberichtWrapper> callback)
        {

          CommandPipeline.Add(new GetSpielberichtCommand(spielberichtId,
              (spielbericht) =>
              {
                  callback(WrapSpielbericht.Wrap(spielbericht));
              }));
        }

        public SpielberichtWrapper GetLatestSpielbericht()
        {
            return latestSpielberichtWrapper;
        }
        /// <summary>
        /// Acts only when a lootbox state for the goal condition exists and is not on cooldown. The
        /// home goal count goes into the event properties.
        /// </summary>
        protected static void CheckAndThrowAmplitudeEvent(Spielbericht spielbericht)
        {
            var lootboxStateWrapper =
                IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(Evmefen.Shared.Enums.LootboxBedingung.Tore);
            
            if (lootboxStateWrapper != null && !lootboxStateWrapper.IsOnCooldown())
            {
                // While the lootbox cannot be claimed yet, a goal counts as collected. Once it is
                // claimable, further goals are reported as wasted.
                if (!lootboxStateWrapper.CanClaimLootbox())
                {
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.GoalcomboGoalCollected,
                        new TorserieGoalsShotTrackingProperties(spielbericht.HeimTore).Init()));
                }
                else
                {
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.GoalcomboGoalWasted,
                        new TorserieGoalsShotTrackingProperties(spielbericht.HeimTore).Init()));
                }
            }
        }
    }
}
