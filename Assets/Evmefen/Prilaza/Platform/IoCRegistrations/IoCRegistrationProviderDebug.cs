/*
 * Supplies the debug data package repository as a singleton. Each read of the property builds a
 * new registration setup object.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared;

namespace Evmefen.Prilaza.Platform.IoCRegistrations
{
	public class IoCRegistrationProviderDebug : IIoCRegistrationProvider
	{
		public IoCRegistrationSetup<IDataPackageRepository> DataPackageRepository
		{
			get {
				return new IoCRegistrationSetup<IDataPackageRepository>(() => new DataPackageRepositoryDebug(), IoCLifespan.Singleton);
			}
		}
	}
}
