/*
 * Builds the app store link by passing the app's bundle identifier to the OS customization
 * service.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.Os;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class StoreUrlRepository : IStoreUrlRepository
    {
        public StoreUrlRepository()
        {
        }

        public string Get()
        {
            var bundleId = IoC.Get<IApp>().GetBundleIdentifier();
            // The platform-specific service decides the URL format for the given bundle id.
            var url      = IoC.Get<ICustomizationOs>().GetStoreUrl(bundleId);

            return url;
        }
    }
}
