/*
 * Checks a DatapackageErrorHandling object and returns its result as a string.
 */
namespace Evmefen.Shared.Entities.ErrorHandling
{
	public interface IErrorHandling
	{
		string HasError(DatapackageErrorHandling datapackageErrorHandling);
	}
}
