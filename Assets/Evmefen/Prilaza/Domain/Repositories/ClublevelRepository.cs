/*
 * Tracks the club's total fame and works out the club level and progress from the data package's
 * fame configuration. The fame, the last level-up reward and that reward's level are static, so
 * all instances share them. AddFame compares the level before and after adding fame. On a level-up
 * it queues a command, and that command's callback caches the reward and then publishes that it
 * arrived.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands.Lootbox;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class ClublevelRepository : IClublevelRepository
    {
        /// <summary>
        /// Total fame. The club level is never stored; it is worked out from this value each time
        /// it is needed.
        /// </summary>
        private static readonly Cache<int> Fame = new Cache<int>();

        // Die Belohnung des letzten Clublevelaufstiegs und der Clublevel, zu dem sie gehört
        private static readonly Cache<LootboxContentWrapper> LastClublevelBelohnung = new Cache<LootboxContentWrapper>();
        /// <summary>
        /// Level passed in when the cached reward was requested. A reward from an earlier level-up
        /// is then not taken as current.
        /// </summary>
        private static int lastClublevelBelohnungClublevel;

        public ClublevelRepository()
        {
        }

        private IDataPackageRepository DataPackageRepository
        {
            get { return IoC.Get<IDataPackageRepository>(); }
        }

        public void SetCache(int fameComplete)
        {
            Fame.Data = fameComplete;
        }

        public int Get()
        {
            return GetClublevelFromFame(Fame.Data);
        }

        public int GetFame()
        {
            return Fame.Data;
        }

        public int GetClublevelFromFame(int fame)
        {
            return DataPackageRepository.GetClublevel(fame);
        }

        /// <summary>
        /// Der Fame, der seit dem Erreichen des aktuellen Clublevels dazugekommen ist.
        /// </summary>
        public int GetCurrentRelativeFame()
        {
            // Example: if the current entry starts at 100 fame and the total is 180, the result is
            // 80.
            return Fame.Data - GetCurrentEntry().Fame;
        }

        /// <summary>
        /// Der Fame, den der aktuelle Clublevel bis zum nächsten braucht; beim maximalen Clublevel der erreichte.
        /// </summary>
        public int GetNextClublevelRelativeFame()
        {
            var nextEntry = GetNextEntry();
            // Example: 250 - 100 = 150. At the top level there is no next entry, so the total fame
            // is used and the result equals GetCurrentRelativeFame.
            return (nextEntry == null ? Fame.Data : nextEntry.Fame) - GetCurrentEntry().Fame;
        }

        public void AddFame(int fame)
        {
            // Level before the change, needed to detect a level-up once the fame is added.
            int clublevel = Get();

            Fame.Data += fame;

            // Beim Aufstieg zeigt der Clublevel-Aufstieg den Fame, sonst der Fame-Balken
            var publishSubscribe = IoC.Get<IPublishSubscribe>();
            // A gain that skips several levels still publishes one ClublevelChanged and requests
            // one reward, for the final level. A negative amount ends up in FameChanged.
            if (Get() > clublevel)
            {
                publishSubscribe.Publish(ClublevelRepositoryEvents.ClublevelChanged);
                GetClublevelBelohnung(Get());
            }
            else
            {
                publishSubscribe.Publish(ClublevelRepositoryEvents.FameChanged);
            }
        }

        public bool IsMaxClublevel()
        {
            return GetNextEntry() == null;
        }

        public int GetNextLevel()
        {
            var nextEntry = GetNextEntry();
            return nextEntry == null ? Get() : nextEntry.Clublevel;
        }

        public bool IsLastClublevelBelohnungCurrent()
        {
            // Both checks are needed: the cache can still hold the reward of an earlier level
            // while a newer one is in flight.
            return LastClublevelBelohnung.HasCachedData && lastClublevelBelohnungClublevel == Get();
        }

        public LootboxContentWrapper GetLastClublevelBelohnung()
        {
            return LastClublevelBelohnung.Data;
        }

        public bool HasClublevelBelohnung()
        {
            // A null or empty LootboxRef on the current entry means this level grants no reward.
            return !string.IsNullOrEmpty(GetCurrentEntry().LootboxRef);
        }

        private FameConfigurationEntry GetCurrentEntry()
        {
            return DataPackageRepository.GetFameKonfiguration().GetFameConfigurationEntry(Fame.Data);
        }

        private FameConfigurationEntry GetNextEntry()
        {
            // Smallest threshold strictly above the current fame. An entry equal to the fame
            // counts as reached, and null means the top level.
            return DataPackageRepository.GetFameKonfiguration().FameConfigurationEntries
                .Where(x => x.Fame > Fame.Data)
                .OrderBy(x => x.Fame)
                .FirstOrDefault();
        }

        private void GetClublevelBelohnung(int clublevel)
        {
            // Das Backend vergibt die Lootbox des Clublevels beim Aufstieg; abgeholt wird sie hier
            IoC.Get<ICommandPipeline>().Add(new GetLastClublevelupCommand(lootboxContent =>
            {
                // The lootbox comes from the entry that is current when the response arrives,
                // while the recorded level is the one passed in at request time.
                var builder = new LootboxContentBuilder
                {
                    Lootbox = DataPackageRepository.GetLootboxByRef(GetCurrentEntry().LootboxRef),
                    LootboxContent = lootboxContent
                };

                // Reward and level are stored before the event so that subscribers can read them
                // through GetLastClublevelBelohnung.
                LastClublevelBelohnung.Data = LootboxContentWrapper.CreateInstance(builder);
                lastClublevelBelohnungClublevel = clublevel;

                IoC.Get<IPublishSubscribe>().Publish(ClublevelRepositoryEvents.ClublevelupBelohnungReceived);
            }));
        }
    }
}
