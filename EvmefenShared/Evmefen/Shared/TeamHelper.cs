/*
 * Guesses a lineup by mapping every positively weighted position of a Spielsystem to a player Id.
 * Players are first bucketed by normalized position. Then, for each weighted position in
 * Gewichtung order, the strongest remaining candidate is taken and removed from its bucket. A
 * position gets Guid.Empty when no candidate is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared
{
    public static class TeamHelper
    {

        public static Dictionary<Fussballspielerposition, Guid> GetBestGuessAufstellung(List<Fussballspieler> team, Spielsystem spielsystem)
        {
            var result = new Dictionary<Fussballspielerposition, Guid>();
            var availableSpieler = new Dictionary<Fussballspielerposition, List<Fussballspieler>>();

            foreach (var pos in spielsystem.Gewichtung)
            {
                if (pos.Gewichtung <= 0) continue;
                // Positions that normalize to the same key share one candidate list.
                availableSpieler[pos.Position.Normalize()] = new List<Fussballspieler>();
            }

            foreach (var spieler in team)
            {
                var normalized = spieler.Position.Normalize();
                if (!availableSpieler.ContainsKey(normalized)) continue;
                availableSpieler[normalized].Add(spieler);
            }


            foreach (var pos in spielsystem.Gewichtung)
            {
                if (pos.Gewichtung > 0)
                {
                    // Ties in strength go to higher Talent and then to ascending Id, so equal
                    // input always yields the same pick.
                    var spielernewType = availableSpieler[pos.Position.Normalize()].OrderByDescending(x => x.Spielerstaerke).ThenByDescending(x => x.Talent).ThenBy(x => x.Id).ToList();
                    if (spielernewType.Count > 0)
                    {
                        var spieler = spielernewType.First();
                        result.Add(pos.Position, spieler.Id);
                        // Removing the pick stops it from filling a second position with the same
                        // normalized key: candidates at 80, 75 and 70 give the first such position
                        // 80 and the next 75.
                        availableSpieler[pos.Position.Normalize()].Remove(spieler);
                    }
                    else
                    {
                        result.Add(pos.Position, Guid.Empty);
                    }
                    
                }
            }

            return result;
        }
    }
}
