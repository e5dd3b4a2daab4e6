namespace Evmefen.Framework.Platform.Os
{
	public class CustomizationAndroid : ICustomizationOs
	{
		public string GetStoreUrl(string bundleIdentifier)
		{
			// The market URI opens the store app on this bundle's page.
			return string.Format("market://details?id={0}", bundleIdentifier);
		}
	}
}
