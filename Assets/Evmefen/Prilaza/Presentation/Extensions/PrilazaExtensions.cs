/*
 * Extension helpers that translate domain values into presentation terms: a player position into
 * the team part it belongs to, and a club-ground coordinate into a Unity world vector.
 */
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Extensions
{
    public static class PrilazaExtensions
    {
        /// <summary>
        /// No position appears in more than one of these three lists, so the order of checks in
        /// GetMannschaftsteil does not change its result.
        /// </summary>
        private static readonly List<Fussballspielerposition> Verteidigung = new List<Fussballspielerposition>
        {
            Fussballspielerposition.RA, Fussballspielerposition.LA, Fussballspielerposition.LI, Fussballspielerposition.RI
        };
        private static readonly List<Fussballspielerposition> Mittelfeld = new List<Fussballspielerposition>
        {
            Fussballspielerposition.DM, Fussballspielerposition.ZM, Fussballspielerposition.RM,
            Fussballspielerposition.LM, Fussballspielerposition.OM
        };
        private static readonly List<Fussballspielerposition> Sturm = new List<Fussballspielerposition>
        {
            Fussballspielerposition.SS, Fussballspielerposition.HS, Fussballspielerposition.RS, Fussballspielerposition.LS, Fussballspielerposition.MS
        };
        
        /// <summary>
        /// Any position found in none of the lists, TW included, is treated as Tor. A position
        /// value that is added to the enum but not to a list will therefore count as keeper.
        /// </summary>
        public static Mannschaftsteil GetMannschaftsteil(this Fussballspielerposition position)
        {
            if (Sturm.Contains(position))
            {
                return Mannschaftsteil.Sturm;
            }

            if (Verteidigung.Contains(position))
            {
                return Mannschaftsteil.Abwehr;
            }

            if (Mittelfeld.Contains(position))
            {
                return Mannschaftsteil.Mittelfeld;
            }

            return Mannschaftsteil.Tor;
        }

        /// <summary>
        /// Lays the 2D ground coordinate onto Unity's horizontal plane: X stays X, Y becomes Z and
        /// height is 0, so (3, 5) becomes (3, 0, 5).
        /// </summary>
        public static Vector3 GetVector3(this VereinsgelaendeVector vector)
        {
            return new Vector3(vector.X, 0, vector.Y);
        }
    }
}
