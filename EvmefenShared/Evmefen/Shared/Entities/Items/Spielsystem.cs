/*
 * Game-system item holding chance-factor bonuses for the own side and the opponent, one weighting
 * entry per position with a pitch coordinate, and strength bonuses per position. HasError walks
 * the weightings and checks for nulls, duplicate weighted positions, shared coordinates and pitch
 * bounds. It then requires exactly eleven weighted positions, and finally checks the bonus list
 * for nulls and duplicate positions. The first failure found is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class Spielsystem : Item
    {
        public Spielsystem()
        {
            Gewichtung = new List<FussballspielerpositionGewichtung>();
            StaerkeBonus = new List<FussballspielerpositionBonus>();
        }

        [DataMember]
        public int InitialerChancenfaktorBonusSelbst { get; set; }

        [DataMember]
        public int ChancenfaktorMinutenBonusSelbst { get; set; }

        [DataMember]
        public int ChancenfaktorEndspurtMinutenBonusSelbst { get; set; }

        [DataMember]
        public int ChancenfaktorTorBonusSelbst { get; set; }

        [DataMember]
        public int ChancenfaktorGelbeKarteBonusSelbst { get; set; }

        [DataMember]
        public int ChancenfaktorRoteKarteBonusSelbst { get; set; }

        [DataMember]
        public int InitialerChancenfaktorBonusGegner { get; set; }

        [DataMember]
        public int ChancenfaktorMinutenBonusGegner { get; set; }

        [DataMember]
        public int ChancenfaktorEndspurtMinutenBonusGegner { get; set; }

        [DataMember]
        public int ChancenfaktorTorBonusGegner { get; set; }

        [DataMember]
        public int ChancenfaktorGelbeKarteBonusGegner { get; set; }

        [DataMember]
        public int ChancenfaktorRoteKarteBonusGegner { get; set; }

        [DataMember]
        public List<FussballspielerpositionGewichtung> Gewichtung { get; set; }

        [DataMember]
        public List<FussballspielerpositionBonus> StaerkeBonus { get; set; }

        public override EntityType Type
        {
            get { return EntityType.Spielsystem; }
        }

        /// <summary>
        /// Pitch grid size, so valid coordinates are 0 to 18 on X and 0 to 26 on Y.
        /// </summary>
        private static readonly int SpielfeldSizeX = 19;
        private static readonly int SpielfeldSizeY = 27;

        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Shared by both loops. It first collects the positions with non-zero weight, then,
            // after Clear, the bonus positions.
            var fussballspielerpositionen = new List<Fussballspielerposition>();

            foreach (FussballspielerpositionGewichtung gewichtung in Gewichtung)
            {
                if (gewichtung == null)
                {
                    return "Eine Gewichtung ist null (nicht gesetzt).";
                }

                // Entries with weight 0 are not counted and may repeat a position; only weighted
                // positions must be unique.
                if (gewichtung.Gewichtung != 0)
                {
                    Fussballspielerposition position = gewichtung.Position;
                    if (fussballspielerpositionen.Contains(position))
                    {
                        return string.Format("Die Position {0} ist bei Gewichtung doppelt vorhanden.", position);
                    }

                    fussballspielerpositionen.Add(position);
                }

                // check if coordinates equals and count > 1
                if (Gewichtung.Any(x => x != gewichtung && x.SpielfeldCoordX == gewichtung.SpielfeldCoordX && x.SpielfeldCoordY == gewichtung.SpielfeldCoordY))
                {
                    // A clash is reported only when this entry's X and Y are both non-zero. Two
                    // entries at (5, 10) fail, but two at (0, 10) pass.
                    if (gewichtung.SpielfeldCoordX != 0 && gewichtung.SpielfeldCoordY != 0)
                    {
                        return string.Format("Position {0} is on the same coordinates as other.", gewichtung.Position, this.Id);
                    }
                }

                // check if position is in range
                if (!(gewichtung.SpielfeldCoordX >= 0 && gewichtung.SpielfeldCoordX < SpielfeldSizeX) ||
                    !(gewichtung.SpielfeldCoordY >= 0 && gewichtung.SpielfeldCoordY < SpielfeldSizeY))
                {
                    // Reached when X is outside 0..18 or Y is outside 0..26, so X = 19 fails.
                    // Because the clash check runs first, an out-of-range entry that also shares
                    // coordinates reports the clash instead.
                    return string.Format("Position {0} has coordinate out of range [x > 0 && x < {2} && y > 0 && y < {3}].", gewichtung.Position, Id, SpielfeldSizeX, SpielfeldSizeY);
                }
            }

            // Only weighted positions are counted. Twelve entries with one weight of 0 pass, while
            // ten weighted entries fail.
            if (fussballspielerpositionen.Count != 11)
            {
                return string.Format("Es duerfen nur 11 Gewichtungen vorhanden sein. Es sind {0} Gewichtungen vorhanden.", fussballspielerpositionen.Count);
            }

            fussballspielerpositionen.Clear();
            // Bonus entries are checked only for null and repeated positions. Their values and
            // their number are not limited.
            foreach (FussballspielerpositionBonus staerkeBonus in StaerkeBonus)
            {
                if (staerkeBonus == null)
                {
                    return "Ein Staerkebonus ist null (nicht gesetzt).";
                }

                Fussballspielerposition staerkeBonusPosition = staerkeBonus.Position;
                if (fussballspielerpositionen.Contains(staerkeBonusPosition))
                {
                    return string.Format("Die Position {0} ist bei StaerkeBonus doppelt vorhanden.", staerkeBonusPosition);
                }

                fussballspielerpositionen.Add(staerkeBonusPosition);
            }

            return base.HasError(datapackageErrorHandling);
        }
    }
}
