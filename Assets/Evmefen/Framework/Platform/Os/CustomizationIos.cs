/*
 * Returns one fixed App Store link, whatever bundle identifier is passed.
 */
namespace Evmefen.Framework.Platform.Os
{
	public class CustomizationIos : ICustomizationOs
	{
		public string GetStoreUrl(string bundleIdentifier)
		{
			return "https://itunes.apple.com/app/idYOUR_APP_STORE_ID";
		}
	}
}
