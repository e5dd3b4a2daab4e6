/*
 * Computes the Elo rating change for player one after one game.
 */
using System;

namespace Evmefen.Shared
{
    public static class EloCalculator
    {
        public const float WIN = 1f;
        public const float DRAW = 0.5f;
        public const float LOSE = 0f;

        public static int CalculateEloChange(int elo1, int elo2, int weightingFactor, float winDrawLose)
        {
            // 400d keeps the division fractional; equal ratings, factor 32 and WIN give 32 × (1 −
            // 0.5) = 16.
            var qa = 1.0 / (1.0 + Math.Pow(10, (elo2 - elo1) / 400d));
            return (int)(weightingFactor * (winDrawLose - qa));
        }
    }
}
