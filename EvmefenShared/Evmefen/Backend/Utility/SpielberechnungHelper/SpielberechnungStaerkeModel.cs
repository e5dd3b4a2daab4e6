/*
 * Rolls per-position strengths up into one total per Mannschaftsteil, using each position's
 * GetMannschaftsteil mapping, and answers queries on those totals.
 */
using Evmefen.Shared.Entities;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Backend.Utility.SpielberechnungHelper
{
    public class SpielberechnungStaerkeModel
    {
        private Dictionary<Mannschaftsteil, int> staerkeMannschaftsteil;

        public SpielberechnungStaerkeModel(Dictionary<Fussballspielerposition,int> mannschaftsStaerke)
        {
            staerkeMannschaftsteil = new Dictionary<Mannschaftsteil, int>();
            foreach(var position in mannschaftsStaerke.Keys)
            {
                var mannschaftsTeil = position.GetMannschaftsteil();
                if(!staerkeMannschaftsteil.ContainsKey(mannschaftsTeil))
                {
                    staerkeMannschaftsteil.Add(mannschaftsTeil, 0);
                }
                // Positions that map to the same part add up: two positions of one part with 50
                // and 60 give 110.
                staerkeMannschaftsteil[mannschaftsTeil] += mannschaftsStaerke[position];
            }
        }

        public int Gesammt
        {
            // An empty input gives 0.
            get { return staerkeMannschaftsteil.Sum(x => x.Value); }
        }

        public int GetStaerke(Mannschaftsteil mannschaftsTeil)
        {
            // Parts that had no position in the input report 0 instead of throwing.
            if (!staerkeMannschaftsteil.ContainsKey(mannschaftsTeil)) return 0;

            return staerkeMannschaftsteil[mannschaftsTeil];
        }
    }
}
