/*
 * App-level platform queries for the bundle identifier and an EvmefenVersion, plus a call that
 * opens a URL.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Framework.Platform
{
	public interface IApp
	{
		string GetBundleIdentifier();
		void OpenUrl(string url);
		EvmefenVersion GetVersion();
	}
}
