/*
 * Backs the shared static cache with the player prefs. GetCache loads the stored package on first
 * use while memory is empty, and SetCache writes every new package to both memory and the player
 * prefs.
 */
namespace Evmefen.Prilaza.Domain.Repositories
{
	using Evmefen.Shared.Entities;
	using Platform;
    using Network.Commands;
    using Shared.PublishSubscribe;
    using Shared.InversionOfControl;

    public class DataPackageRepositoryRelease : DataPackageBaseRepository
    {
        public override DataPackage GetCache()
        {
            if (Cache.Data == null)
            {
                Cache.Data = IoC.Get<IPritatorPlayerPrefs>().GetDataPackage();
            }
            return Cache.Data;
        }

        public override void SetCache(DataPackage datapackage)
        {
            Cache.Data = datapackage;
            IoC.Get<IPritatorPlayerPrefs>().SetDataPackage(datapackage);
        }

    }
}
