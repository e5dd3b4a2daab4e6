/*
 * Serves a main UI model from a static cache. SetCache seeds it from the login context with cash,
 * coins and club name. Get refreshes the model's fields from other repositories on every call,
 * then returns the same cached instance.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class MainUiRepository : IMainUIRepository
    {
        private static readonly Evmefen.Framework.Platform.Cache<MainUiModel> Cache = new Evmefen.Framework.Platform.Cache<MainUiModel>();

        public MainUiRepository()
        {
        }

        /// <summary>
        /// Requires SetCache first, because this writes into Cache.Data rather than creating a
        /// model. Every caller receives the same object, so the next Get changes values they
        /// already hold.
        /// </summary>
        public MainUiModel Get()
        {
            Cache.Data.Coins = IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins);
            Cache.Data.Cash = IoC.Get<IResourcesRepository>().Get(ResourceType.Euro);
            Cache.Data.Name = IoC.Get<IClubnameRepository>().Get();
            Cache.Data.LigaWrapper = IoC.Get<ILigaRepository>().GetLigaWrapper();
            Cache.Data.WeltpokalWrapper = IoC.Get<IWeltpokalUserRepository>().GetUserWrapper();
            Cache.Data.SpecialOfferWrapper = IoC.Get<ISpecialOfferRepository>().GetCurrentWrapper();
            Cache.Data.HasLigaBelohnung = IoC.Get<ILigaBelohnungRepository>().HasBelohnung();
            int nextClublevel = IoC.Get<IClublevelRepository>().GetNextLevel();
            // Unlocks are looked up for the level GetNextLevel reports, and only their Gebaeude
            // list is stored in the model.
            var gebaeudeEntity = IoC.Get<IGebaeudeRepository>().GetNextClublevelGebaeudeUnlocks(nextClublevel);
            Cache.Data.NextLevelGebaeudeNewGebaeude = gebaeudeEntity.Gebaeude;
            return Cache.Data;
        }

        public void SetCache(LoginContext context)
        {
            Cache.Data = new MainUiModel { Cash = context.Cash, Coins = context.Coins, Name = IoC.Get<IClubnameRepository>().Get() };
        }
    }
}
