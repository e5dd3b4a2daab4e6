/*
 * Returns random integers with both bounds included, whichever order the arguments come in.
 */
using System;

namespace Evmefen.Shared
{
    public class Randomizer : IRandomizer
    {
        readonly Random random = new Random(Guid.NewGuid().GetHashCode());

        public int Generate(int min, int max)
        {
            if (min == max)
            {
                return min;
            }

            if (max < min)
            {
                int temp = max;
                max = min;
                min = temp;
            }

            var max1 = max;
            if (max1 < int.MaxValue)
            {
                // Next excludes its upper bound, so adding one makes max reachable: (3, 1) calls
                // Next(1, 4). When max is int.MaxValue and min is lower, the largest result is
                // int.MaxValue - 1.
                max1 = max + 1;
            } 

            return random.Next(min, max1);
        }
    }
}
