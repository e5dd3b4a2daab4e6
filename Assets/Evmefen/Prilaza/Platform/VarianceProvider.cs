/*
 * Wraps UnityEngine.Random, whose state is global; seeding it with the same Guid gives the same
 * hash and so the same sequence.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Evmefen.Prilaza.Platform
{
    public class VarianceProvider : IVarianceProvider
    {
        public void SetSeed(Guid seed)
        {
            Random.InitState(seed.GetHashCode());
        }

        public float GetRange(float min, float max)
        {
            return Random.Range(min, max);
        }

        /// <summary>
        /// The int overload excludes max, so GetRange(0, 3) yields 0, 1 or 2.
        /// </summary>
        public int GetRange(int min, int max)
        {
            return Random.Range(min, max);
        }
    }
}
