/*
 * Returns a random integer for the given min and max bounds.
 */
namespace Evmefen.Shared
{
	public interface IRandomizer
    {
		int Generate(int min, int max);
	}
}
