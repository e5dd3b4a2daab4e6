/*
 * Maps football positions to their normalized form and to the team part they belong to. Normalize
 * returns each position unchanged, so GetNormalizedPositions yields every enum value once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Extensions
{
    public static class FussballspielerPositionExtension
    {
        /// <summary>
        /// Every position stands for itself: the positions of this version are already the normalized ones.
        /// </summary>
        public static Fussballspielerposition Normalize(this Fussballspielerposition position)
        {
            return position;
        }

        public static IEnumerable<Fussballspielerposition> GetNormalizedPositions()
        {
            // Distinct drops the duplicates that a many-to-one Normalize would produce; with the
            // identity it keeps all values.
            return Enum.GetValues(typeof(Fussballspielerposition)).Cast<Fussballspielerposition>().Select(x => x.Normalize()).Distinct();
        }

        public static Mannschaftsteil GetMannschaftsteil(this Fussballspielerposition position)
        {
            // First throws InvalidOperationException when no Mannschaftsteil lists the position;
            // if several list it, the first in Enum.GetValues order wins.
            return Enum.GetValues(typeof(Mannschaftsteil)).Cast<Mannschaftsteil>().First(x => x.GetPositionen().Contains(position));
        }
    }
}
