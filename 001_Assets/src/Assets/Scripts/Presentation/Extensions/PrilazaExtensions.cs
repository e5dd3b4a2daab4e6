using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Extensions
{
    public static class PrilazaExtensions
    {
        private static readonly List<Fussballspielerposition> Verteidigung = new List<Fussballspielerposition>
        {
            Fussballspielerposition.RightAbwehr, Fussballspielerposition.LeftAbwehr, Fussballspielerposition.LeftDefensiveMidfield, Fussballspielerposition.RightDefensiveMidfield
        };
        private static readonly List<Fussballspielerposition> Mittelfeld = new List<Fussballspielerposition>
        {
            Fussballspielerposition.CentralDefensiveMidfield, Fussballspielerposition.CentralMidfield, Fussballspielerposition.RightMidfield,
            Fussballspielerposition.LeftMidfield, Fussballspielerposition.AttackingMidfield
        };
        private static readonly List<Fussballspielerposition> Sturm = new List<Fussballspielerposition>
        {
            Fussballspielerposition.Midfielder, Fussballspielerposition.Creator, Fussballspielerposition.RightWinger, Fussballspielerposition.LeftWinger, Fussballspielerposition.Attack
        };
        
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

        public static Vector3 GetVector3(this VereinsgelaendeVector vector)
        {
            return new Vector3(vector.X, 0, vector.Y);
        }
    }
}
