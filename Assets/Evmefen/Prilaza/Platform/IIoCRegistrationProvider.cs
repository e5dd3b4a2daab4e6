using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.IoCRegistrations;

namespace Evmefen.Prilaza.Platform
{
	/// <summary>
	/// The registrations that differ between a debug and a release build.
	/// </summary>
	public interface IIoCRegistrationProvider
	{
		/// <summary>
		/// The one registration a build chooses, for the data package repository.
		/// </summary>
		IoCRegistrationSetup<IDataPackageRepository> DataPackageRepository { get; }
	}
}
