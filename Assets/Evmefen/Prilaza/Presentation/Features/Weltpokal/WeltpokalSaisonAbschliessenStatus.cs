/*
 * Season-close check result: Ok first, then HasOpenMatches and HasClaimableBelohnungen.
 */
namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
	public enum WeltpokalSaisonAbschliessenStatus
	{
		Ok,
		HasOpenMatches,
		HasClaimableBelohnungen
	}
}
