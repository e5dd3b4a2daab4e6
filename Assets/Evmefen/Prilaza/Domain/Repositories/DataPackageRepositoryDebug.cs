/*
 * Keeps the data package only in the shared static memory cache: GetCache returns whatever is
 * there, possibly null, and SetCache replaces it without persisting anything.
 */
namespace Evmefen.Prilaza.Domain.Repositories
{
	using Evmefen.Shared.Entities;
	using Platform;
    using Network.Commands;
    using Shared.PublishSubscribe;
    using Shared.InversionOfControl;
    
    public class DataPackageRepositoryDebug : DataPackageBaseRepository
    {
        public override DataPackage GetCache()
		{
            return Cache.Data;
        }

        public override void SetCache(DataPackage datapackage)
        {
            Cache.Data = datapackage;
        }

    }
}
