/*
 * Reports the fixed status "EDITOR" instead of making a native network query.
 */
namespace Evmefen.Framework.Platform.NativeClient
{
	public class PrilazaEditorNativeClient : IPrilazaNativeClient
	{
		public PrilazaEditorNativeClient()
		{
		}

		public string GetNetworkStatus()
		{
			return "EDITOR";
		}
	}
}
