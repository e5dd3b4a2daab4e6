/*
 * Supplies the release data package repository as a singleton. Each read of the property builds a
 * new registration setup object.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared;

namespace Evmefen.Prilaza.Platform.IoCRegistrations
{
	public class IoCRegistrationProviderRelease : IIoCRegistrationProvider
	{
		public IoCRegistrationSetup<IDataPackageRepository> DataPackageRepository
		{
			get {
				return new IoCRegistrationSetup<IDataPackageRepository>(() => new DataPackageRepositoryRelease(), IoCLifespan.Singleton);
			}
		}
	}
}
