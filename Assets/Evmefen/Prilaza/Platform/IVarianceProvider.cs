/*
 * Takes a Guid seed and returns float or int values for a min/max pair.
 */
using System;

namespace Evmefen.Prilaza.Platform
{
	public interface IVarianceProvider
	{
		void SetSeed(Guid seed);
		float GetRange(float min, float max);
		int GetRange(int min, int max);
	}
}
