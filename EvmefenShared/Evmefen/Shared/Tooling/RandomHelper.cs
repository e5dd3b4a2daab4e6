using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.Tooling
{
    public static class RandomHelper
    {
        private static readonly IRandomizer Randomizer = new Randomizer();

        /// <summary>
        /// Returns a random number between min and max (both included).
        /// </summary>
        public static int Generate(int min, int max)
        {
            return Randomizer.Generate(min, max);
        }

        public static int Generate(MinMaxValue minMax)
        {
            return Generate(minMax.Min, minMax.Max);
        }

        /// <summary>
        /// Returns a random index of the list, each index by the chance of its gewichtung.
        /// </summary>
        public static int RandomGewichtung(List<int> gewichtungen)
        {
            // Draws 1..sum and subtracts each weight in turn. For [2, 0, 3] a draw of 1–2 gives 0
            // and 3–5 gives 2; a zero weight is never picked.
            var zufall = Generate(1, gewichtungen.Sum());
            for (var i = 0; i < gewichtungen.Count; i++)
            {
                zufall -= gewichtungen[i];
                if (zufall <= 0)
                {
                    return i;
                }
            }

            return gewichtungen.Count - 1;
        }

        public static T RandomSelect<T>(List<T> list)
        {
            // The upper bound is Count - 1 because Generate includes max.
            return list[Generate(0, list.Count - 1)];
        }
    }
}
