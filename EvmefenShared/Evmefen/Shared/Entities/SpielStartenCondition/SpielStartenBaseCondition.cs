using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.SpielStartenCondition
{
    /// <summary>
    /// BaseCondition for SpielStartenHelper.
    /// </summary>
    public abstract class SpielStartenBaseCondition
    {
        /// <summary>
        /// Gets the Frische kosten.
        /// </summary>
        /// <param name="datapackage">The datapackage.</param>
        /// <returns></returns>
        protected abstract int GetFrischeKosten(DataPackage datapackage);

        /// <summary>
        /// Determines whether this instance [can spiel starten] the specified matchplan.
        /// </summary>
        /// <param name="matchplan">The matchplan.</param>
        /// <param name="datapackage">The datapackage.</param>
        /// <param name="kader">The kader.</param>
        /// <param name="blockedFussballspieler">Blocked Fussballspielers.</param>
        /// <returns></returns>
        public virtual bool CanSpielStarten(Matchplan matchplan, DataPackage datapackage, List<Fussballspieler> kader, List<System.Guid> blockedFussballspieler)
        {
            // A missing Spielsystem fails here first, so the id check below only runs for an id
            // that exists in the package.
            var ssystem = datapackage.Spielsystem.FirstOrDefault(x => x.Id == matchplan.SpielsystemId);
            //Im Datapackage muss das Spielsystem vorhanden sein, siehe Spielsystem.xml
            if (ssystem == null)
                return false;

            //Wir brauchen eine Spielsystem ID in der Matchplan Info
            if (matchplan.SpielsystemId <= 0)
                return false;

            //Wir brauchen über der in den Datapackages festgelegte Mindestspielerzahl hinaus weitere Spieler
            if (datapackage.Matchmaking.MinimumAufstellung > matchplan.Aufstellung.Count(x => x.Value != System.Guid.Empty))
                return false;

            //Der Torwart muss gesetzt sein
            if (!matchplan.Aufstellung.ContainsKey(Fussballspielerposition.TW)
                || matchplan.Aufstellung[Fussballspielerposition.TW] == System.Guid.Empty)
            {
                return false;
            }

            // This is computed once, and every fielded player must be able to pay the same cost.
            int frischeKosten = this.GetFrischeKosten(datapackage);

            //Ist der aufgestellte Spieler gesperrt? Oder reichen unsere Kondition?
            foreach (var fussballspielerId in matchplan.Aufstellung.Values)
            {
                if (fussballspielerId == System.Guid.Empty)
                    continue;

                //sind alle ausgewählten spieler nicht in der block-liste? wenn nein spiel kann nicht gestartet werden
                if (blockedFussballspieler.Contains(fussballspielerId))
                    return false;

                // A fielded id that is missing from kader falls through to return false.
                var fussballspieler = kader.FirstOrDefault(x => x.Id == fussballspielerId);
                // Frische may drop to exactly zero: 20 available with a cost of 20 passes, but 19
                // fails. Sperrzeit must be zero or less, and the player must not be in
                // Karriereende.
                if (fussballspieler != null
                    && (fussballspieler.Sperrzeit <= 0
                        && fussballspieler.AktuelleFrische - frischeKosten >= 0
                        && !fussballspieler.IsInKarriereEnde))
                    continue;

                return false;
            }
            // This is reached only when every non-empty slot passed all checks.
            return true;
        }
    }
}
