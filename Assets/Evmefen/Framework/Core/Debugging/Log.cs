/*
 * Log severity levels, declared from least to most severe.
 */
namespace Evmefen.Framework.Core.Debugging
{
	public static class Log
	{
		public enum Level
		{
			Debug,
			Info,
			Warning,
			Error
		}
	}
}
