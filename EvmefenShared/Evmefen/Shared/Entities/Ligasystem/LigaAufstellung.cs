/*
 * A list of lineups, one LigaSpieltagAufstellung per matchday entry.
 */
using System.Collections.Generic;

namespace Evmefen.Shared.Entities.Ligasystem
{
    public class LigaAufstellung
    {
        public List<LigaSpieltagAufstellung> Aufstellungen { get; set; }
    }
}
