using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    public class KaderSpielstaerke
    {
        /// <summary>
        /// This constructor considers the presence of individual players in a specified position.
        /// </summary>
        /// <param name="team">The list of the team</param>
        /// <param name="dataPackage">The datapackage of the game configuration</param>
        public KaderSpielstaerke(List<Fussballspieler> team, DataPackage dataPackage)
        {
            PositionsStaerke = new Dictionary<Fussballspielerposition, double>();
            // PositionsGewichtung stays empty until ApplyPositionsGewichtung is called.
            PositionsGewichtung = new Dictionary<Fussballspielerposition, int>();

            var positionMap = new Dictionary<Fussballspielerposition, int>(); // Highest `Spielerstärke` for each position
            var positionCollection = new Dictionary<Fussballspielerposition, List<int>>(); // All players' `Spielerstärke` for each position

            // Populate positionMap and positionCollection
            foreach (var spieler in team)
            {
                // Players are grouped by normalized position, so the limits and sums below apply
                // per normalized key.
                var normalizedPosition = spieler.Position.Normalize();
                if (!positionMap.ContainsKey(normalizedPosition) || (positionMap.ContainsKey(normalizedPosition) && positionMap[normalizedPosition] < spieler.Spielerstaerke))
                {
                    positionMap[normalizedPosition] = spieler.Spielerstaerke;
                }

                if (!positionCollection.ContainsKey(normalizedPosition))
                {
                    positionCollection[normalizedPosition] = new List<int>();
                }
                positionCollection[normalizedPosition].Add(spieler.Spielerstaerke);
            }

            var totalStaerke = 0.0;
            var totalWeight = 0.0;

            // Every selected player adds 1 to totalWeight, so KaderStaerke is the mean over all
            // selected players, not the mean of the position averages.
            foreach (var position in positionCollection.Keys)
            {
                if (dataPackage.MannschaftsquartierGebaeude.MinimumPositionLimit.ContainsKey(position))
                {
                    //if Positionslimit is not reached, consider only remaining players
                    var limit = dataPackage.MannschaftsquartierGebaeude.MinimumPositionLimit[position];
                    if (positionCollection[position].Count < limit)
                    {
                        limit = positionCollection[position].Count;
                    }

                    //consider player position limit
                    var selectedStaerkeValues = positionCollection[position].OrderByDescending(x => x).Take(limit).ToList();
                    var totalStaerkeForPosition = selectedStaerkeValues.Sum();
                    totalStaerke += totalStaerkeForPosition;
                    totalWeight += selectedStaerkeValues.Count;
                    // Limits must be at least 1, because an empty selection makes Average() throw.
                    PositionsStaerke[position] = selectedStaerkeValues.Average();
                }
                else
                {
                    //if player position limit is not specified, consider only strongest player in position
                    var positionalHighest = positionCollection[position].Max();
                    totalStaerke += positionalHighest;
                    totalWeight += 1;
                    PositionsStaerke[position] = positionalHighest;
                }
            }

            // totalWeight is only 0 for an empty team, and KaderStaerke then becomes 0 instead of
            // NaN.
            if (Math.Abs(totalWeight) <= 0)
                totalWeight = 1;

            KaderStaerke = totalStaerke / totalWeight;
            // Example: 64.5 becomes 65.
            KaderStaerkeGerundet = (int)Math.Round(KaderStaerke, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns the rounded whole squad value away from zero as an integer.
        /// </summary>
        public int KaderStaerkeGerundet { get; set; }

        /// <summary>
        /// Returns the mean value of the squad as a double.
        /// </summary>
        public double KaderStaerke { get; set; }

        /// <summary>
        /// Returns the mid-range of the players' strength in the specified position as a double.
        /// </summary>
        public Dictionary<Fussballspielerposition, double> PositionsStaerke { get; set; }

        /// <summary>
        /// Returns the weighting of each position as an integer.
        /// </summary>
        public Dictionary<Fussballspielerposition, int> PositionsGewichtung { get; set; }

        /// <summary>
        /// Applies the given weighting per position or derives it from the squad strength.
        /// </summary>
        public void ApplyPositionsGewichtung(Dictionary<Fussballspielerposition, int> positionsGewichtung)
        {
            if (positionsGewichtung != null && positionsGewichtung.Count > 0)
            {
                // The weights are copied, so later changes to the caller's dictionary do not
                // affect this instance.
                PositionsGewichtung = positionsGewichtung.ToDictionary(x => x.Key, y => y.Value);
            }
            else
            {
                // Only the normalized positions are written here, and other existing keys are
                // kept.
                foreach (var position in FussballspielerPositionExtension.GetNormalizedPositions())
                {
                    if (PositionsStaerke.ContainsKey(position))
                    {
                        // Example: KaderStaerke 60 and a position strength of 75 give 80.
                        // Positions stronger than the squad mean get a weight below 100.
                        PositionsGewichtung[position] = (int)Math.Round(100 * (KaderStaerke / PositionsStaerke[position]), MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // Positions with no player in the squad get the neutral weight 100.
                        PositionsGewichtung[position] = 100;
                    }
                }
            }
        }
    }
}
