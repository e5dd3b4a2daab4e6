/*
 * Single-method source of a system-info string.
 */
namespace Evmefen.Framework.Platform
{
	public interface IPritatorSystemInfo
	{
		string Get();
	}
}
