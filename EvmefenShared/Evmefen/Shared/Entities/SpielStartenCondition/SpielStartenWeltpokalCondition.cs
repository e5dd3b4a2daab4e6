using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Weltpokal;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities.SpielStartenCondition
{
    /// <summary>
    /// A match can only start while the Weltpokal user still has open matches. Frische cost comes
    /// from the user's current Weltpokal stufe.
    /// </summary>
    public class SpielStartenWeltpokalCondition : SpielStartenBaseCondition
    {
        private WeltpokalUser weltpokalUser;
        private WeltpokalKonfiguration weltpokalKonfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpielStartenWeltpokalCondition"/> class.
        /// </summary>
        /// <param name="weltpokalUser">The spieler.</param>
        /// <param name="konfig">The konfig.</param>
        public SpielStartenWeltpokalCondition(WeltpokalUser weltpokalUser, WeltpokalKonfiguration konfig)
        {
            this.weltpokalUser = weltpokalUser;
            this.weltpokalKonfiguration = konfig;
        }

        /// <summary>
        /// Determines whether this instance [can spiel starten] the specified matchplan.
        /// </summary>
        /// <param name="matchplan">The matchplan.</param>
        /// <param name="datapackage">The datapackage.</param>
        /// <param name="kader">The kader.</param>
        /// <param name="blockedFussballspieler">The blocked Fussballspieler.</param>
        /// <returns></returns>
        public override bool CanSpielStarten(Matchplan matchplan, DataPackage datapackage, List<Fussballspieler> kader, List<System.Guid> blockedFussballspieler)
        {
            // ist Weltpokal aktiv?
            if (!weltpokalUser.HasOpenMatches(this.weltpokalKonfiguration))
                return false;

            // The base checks run only after the open-match check passes, so an inactive Weltpokal
            // returns false without evaluating kader or blocked players.
            return base.CanSpielStarten(matchplan, datapackage, kader, blockedFussballspieler);
        }

        /// <summary>
        /// Gets the Frische kosten.
        /// </summary>
        /// <param name="datapackage">The datapackage.</param>
        /// <returns></returns>
        protected override int GetFrischeKosten(DataPackage datapackage)
        {
            // The cost follows the stufe the user is on, so it changes as WeltpokalStufeId
            // advances.
            var stufe = this.weltpokalKonfiguration.GetStufe(this.weltpokalUser.WeltpokalStufeId);
            return stufe.SpielKonfiguration.FrischeKosten;
        }
    }
}
