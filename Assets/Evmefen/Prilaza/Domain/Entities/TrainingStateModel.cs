/*
 * Holds a building's id, its unique id and its training building state.
 */
using System;

using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TrainingStateModel
	{
		public Int64 BuildingId{ set; get; }

		public String UniqueId{ set; get; }

		public TrainingsgebaeudeState State{ set; get; }
	}
}
