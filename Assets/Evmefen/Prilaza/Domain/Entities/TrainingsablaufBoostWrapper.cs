/*
 * Pairs a training boost with a building id. Both are fixed in the constructor.
 */
using System;

using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TrainingsablaufBoostWrapper : EntityWrapper<TrainingsablaufBoost>
	{
		public TrainingsablaufBoostWrapper(TrainingsablaufBoost boost, Int64 gebaeudeId)
		{
			this.Entity = boost;
			this.GebaeudeId = gebaeudeId;
		}

		public Int64 GebaeudeId{ private set; get; }
	}
}
