/*
 * Generic delegate with the same shape as int.TryParse: a bool result, with the parsed value
 * returned through out.
 */
namespace Evmefen.Framework.Core.Io
{
	public delegate bool TryParse<T>(string s, out T result);
}
