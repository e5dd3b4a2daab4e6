using System;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TrainingStateWrapper
	{
		private readonly Dictionary<Int64, TrainingStateModel> states;

		public TrainingStateWrapper(Dictionary<Int64, TrainingStateModel> states)
		{
			this.states = states;
		}

		/// <summary>
		/// Gibt den Trainingszustand des Gebäudes zurück (null, wenn es kein Trainingsgebäude ist)
		/// </summary>
		/// <param name="gebaeudeInstanceId">Int64</param>
		/// <returns>TrainingStateModel</returns>
		public TrainingStateModel GetState(Int64 gebaeudeInstanceId)
		{
			TrainingStateModel state;
			// TryGetValue leaves state null for an unknown id, so a building without training
			// yields null instead of throwing.
			this.states.TryGetValue(gebaeudeInstanceId, out state);
			return state;
		}
	}
}
