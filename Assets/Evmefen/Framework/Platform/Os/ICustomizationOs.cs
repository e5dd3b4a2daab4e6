/*
 * Builds a store URL string from a bundle identifier.
 */
namespace Evmefen.Framework.Platform.Os
{
	public interface ICustomizationOs
	{
		string GetStoreUrl(string bundleIdentifier);
	}
}
