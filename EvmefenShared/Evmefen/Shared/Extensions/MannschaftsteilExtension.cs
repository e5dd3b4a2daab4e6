/*
 * Maps a team section to the player positions that belong to it: one goalkeeper position, four
 * defensive, five midfield and five attacking positions.
 */
using System.Collections.Generic;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Extensions
{
    public static class MannschaftsteilExtension
    {
        /// <summary>
        /// Builds a new list on each call, so a caller can change the result without affecting
        /// later calls. For example, Abwehr returns LI, RI, RA and LA in that order. Any section
        /// not matched by a case gives an empty list rather than null.
        /// </summary>
        public static List<Fussballspielerposition> GetPositionen(this Mannschaftsteil mannschaftsteil)
        {
            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Tor:
                    return new List<Fussballspielerposition>() { Fussballspielerposition.TW };
                case Mannschaftsteil.Abwehr:
                    return new List<Fussballspielerposition>() { Fussballspielerposition.LI, Fussballspielerposition.RI, Fussballspielerposition.RA, Fussballspielerposition.LA };
                case Mannschaftsteil.Mittelfeld:
                    return new List<Fussballspielerposition>() { Fussballspielerposition.DM, Fussballspielerposition.ZM, Fussballspielerposition.LM, Fussballspielerposition.RM, Fussballspielerposition.OM };
                case Mannschaftsteil.Sturm:
                    return new List<Fussballspielerposition>() { Fussballspielerposition.RS, Fussballspielerposition.LS, Fussballspielerposition.HS, Fussballspielerposition.SS, Fussballspielerposition.MS };
                default:
                    return new List<Fussballspielerposition>();
            }
        }
    }
}
