/*
 * Supplies the league match start condition with its freshness cost, read once per match from the
 * DataPackage's league configuration.
 */
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Shared.Entities.SpielStartenCondition
{
    public class SpielStartenLigaCondition : SpielStartenBaseCondition
    {
        protected override int GetFrischeKosten(DataPackage datapackage)
        {
            return datapackage.LigaKonfiguration.FrischeKostenProSpiel;
        }
    }
}
