/*
 * Makes the start condition charge the flat FrischeKostenProSpiel value from the package's
 * Spielberechnung.
 */
namespace Evmefen.Shared.Entities.SpielStartenCondition
{
	public class SpielStartenFriendlyCondition : SpielStartenBaseCondition
	{
		protected override int GetFrischeKosten (DataPackage datapackage)
		{
			return datapackage.Spielberechnung.FrischeKostenProSpiel;
		}
	}
}
