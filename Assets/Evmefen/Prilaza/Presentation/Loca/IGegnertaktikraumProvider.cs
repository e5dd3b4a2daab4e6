/*
 * Formats localized strings from a count of won friendlies and from a next cost.
 */
namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IGegnertaktikraumProvider
	{
		string GetGewonneneFriendlies(int gewonneneFriendlies);
		string GetNextCost(int cost);
	}
}
