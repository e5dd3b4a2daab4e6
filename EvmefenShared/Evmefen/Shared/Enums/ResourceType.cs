/*
 * Currency and know-how resource kinds, plus Free.
 */
namespace Evmefen.Shared.Enums
{
	public enum ResourceType
	{
		Euro,
        PrilazaCoins,
        TechnikKnowHow,
		PsychologieKnowHow,
		KraftKnowHow,
        Free
	}
}
