/*
 * Collects figures from a match report into a key-value dictionary for an analytics event: match
 * type, game systems, score, chance and card counts, team names, summed lineup strength, and the
 * tactic items in every slot. CreateProperties reads most values from the wrapped report entity
 * and takes strength from the wrapper's lineups. It then hands each of the four tactic lists to
 * AddTaktikitems, which appends three slot keys per list. Names go through
 * ILoca.GetDefaultLanguageLoca before they are logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class MatchStartedTrackingProperties : BaseTrackingProperties
    {
        /// <summary>
        /// Supplies both the report entity and the home and away lineups used for strength.
        /// </summary>
        private readonly SpielberichtWrapper spielberichtWrapper;
        /// <summary>
        /// Only chooses between the "Liga" and "Friendly" values of the match-type key.
        /// </summary>
        private bool isLiga;

        public MatchStartedTrackingProperties(SpielberichtWrapper latestSpielberichtWrapper, bool isLiga)
        {
            spielberichtWrapper = latestSpielberichtWrapper;
            this.isLiga = isLiga;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            var loca = IoC.Get<ILoca>();

            var spielbericht = this.spielberichtWrapper.Entity;


            properties.Add("Spieltyp: ", isLiga ? "Liga":"Friendly");
            // Only the home side's system ID is logged, while the system names of both sides
            // follow.
            properties.Add("Used Game System ID", spielbericht.HeimMatchplanEntities.Spielsystem.Id);
            properties.Add("Used Game System Name Heim",loca.GetDefaultLanguageLoca(spielbericht.HeimMatchplanEntities.Spielsystem.Name));
            properties.Add("Used Game System Name Auswaerts" ,loca.GetDefaultLanguageLoca(spielbericht.AuswaertsMatchplanEntities.Spielsystem.Name));

            properties.Add("Spielbericht ID", spielbericht.Id);
            properties.Add("Tore Heimteam", spielbericht.HeimTore);
            properties.Add("Tore Gastteam", spielbericht.AuswaertsTore);

            // An event counts as a home chance only when its Spielzug is HeimSpielzug, and as an
            // away chance only when it is AuswaertsSpielzug.
            properties.Add("Anzahl Chancen Heimteam", spielbericht.Events.Count(x => x.Spielzug == Shared.Enums.Spielzug.HeimSpielzug));
            properties.Add("Anzahl Chancen Gastteam", spielbericht.Events.Count(x => x.Spielzug == Shared.Enums.Spielzug.AuswaertsSpielzug));

            // A card counts for the home team when it hits the attacker in a home move or the
            // defender in an away move. For example, a home event with one attacker-yellow phase
            // plus an away event with one defender-yellow phase gives 2. Every matching phase
            // across all events is counted.
            properties.Add("Gelbe Karten Heimteam", spielbericht.Events.SelectMany(x => x.Phases.Where(y => (x.Spielzug == Shared.Enums.Spielzug.HeimSpielzug && y.Karte == Shared.Enums.KartenTyp.AngreiferGelbeKarte) || (x.Spielzug == Shared.Enums.Spielzug.AuswaertsSpielzug && y.Karte == Shared.Enums.KartenTyp.VerteidigerGelbeKarte))).Count());
            properties.Add("Rote Karten Heimteam", spielbericht.Events.SelectMany(x => x.Phases.Where(y => (x.Spielzug == Shared.Enums.Spielzug.HeimSpielzug && y.Karte == Shared.Enums.KartenTyp.AngreiferRoteKarte) || (x.Spielzug == Shared.Enums.Spielzug.AuswaertsSpielzug && y.Karte == Shared.Enums.KartenTyp.VerteidigerRoteKarte))).Count());

            // This mirrors the home rule: attacker cards in away moves plus defender cards in home
            // moves.
            properties.Add("Gelbe Karten Gastteam", spielbericht.Events.SelectMany(x => x.Phases.Where(y => (x.Spielzug == Shared.Enums.Spielzug.AuswaertsSpielzug && y.Karte == Shared.Enums.KartenTyp.AngreiferGelbeKarte) || (x.Spielzug == Shared.Enums.Spielzug.HeimSpielzug && y.Karte == Shared.Enums.KartenTyp.VerteidigerGelbeKarte))).Count());
            properties.Add("Rote Karten Gastteam", spielbericht.Events.SelectMany(x => x.Phases.Where(y => (x.Spielzug == Shared.Enums.Spielzug.AuswaertsSpielzug && y.Karte == Shared.Enums.KartenTyp.AngreiferRoteKarte) || (x.Spielzug == Shared.Enums.Spielzug.HeimSpielzug && y.Karte == Shared.Enums.KartenTyp.VerteidigerRoteKarte))).Count());

            properties.Add("Teamname Heim", spielbericht.HeimTeamName);
            properties.Add("Teamname Gast", spielbericht.AuswaertsTeamName);
            // Each player adds their bonus plus their base strength, so two players at 70+5 and
            // 80+0 give 155.
            properties.Add("Teamstaerke Heim", spielberichtWrapper.HeimAufstellung.Sum(x => x.StaerkeBonus + x.Entity.Spielerstaerke));
            properties.Add("Teamstaerke Gast", spielberichtWrapper.AuswaertsAufstellung.Sum(x => x.StaerkeBonus + x.Entity.Spielerstaerke));

            // Cast turns each typed list into a list of the shared base type, so one helper serves
            // both defensive and offensive slots; the four calls add twelve keys in total.
            AddTaktikitems(properties, spielbericht.HeimMatchplanEntities.TaktikItemDefensiv.Cast<TaktikItemBase>().ToList(), Fussballteam.Heim, false);
            AddTaktikitems(properties, spielbericht.HeimMatchplanEntities.TaktikItemOffensiv.Cast<TaktikItemBase>().ToList(), Fussballteam.Heim, true);
            AddTaktikitems(properties, spielbericht.AuswaertsMatchplanEntities.TaktikItemDefensiv.Cast<TaktikItemBase>().ToList(), Fussballteam.Auswaerts, false);
            AddTaktikitems(properties, spielbericht.AuswaertsMatchplanEntities.TaktikItemOffensiv.Cast<TaktikItemBase>().ToList(), Fussballteam.Auswaerts, true);

            return properties;
        }

        /// <summary>
        /// Always writes exactly three slot keys. Items past index 2 are not logged, and a short
        /// list or a null entry produces the placeholder text instead of a name.
        /// </summary>
        private static void AddTaktikitems(Dictionary<string, object> properties, List<TaktikItemBase> taktikItems, Fussballteam team, bool isOffensiv)
        {
            var loca = IoC.Get<ILoca>();
            for (int i = 0; i < 3; i++)
            {
                var itemName = string.Empty;

                // The count check guards the index, and a null entry is treated like an empty
                // slot.
                if (i < taktikItems.Count && taktikItems[i] != null)
                {
                    itemName = loca.GetDefaultLanguageLoca(taktikItems[i].Name);
                }
                else
                {
                    itemName = "No Taktikitem set.";
                }

                // The enum prints by name, so index 0 of the Heim offensive list becomes
                // "Taktikitem Slot Offensiv 1 Heim: ". A second call with the same team and side
                // would throw, because Dictionary.Add rejects duplicate keys.
                properties.Add(string.Concat("Taktikitem Slot ", isOffensiv ? "Offensiv " : "Defensiv ", i + 1, " ", team, ": "), itemName);
            }
        }
    }
}
