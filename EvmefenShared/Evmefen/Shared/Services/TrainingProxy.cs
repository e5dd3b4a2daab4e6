/*
 * Client for training endpoints; each call posts one request object or id and returns the result
 * type named in its callback, with Body filled only on HTTP 200.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;

	public class TrainingProxy : BackendProxy, ITrainingProxy
	{
		public void StartTraining(StartTrainingRequest request, Action<Response<bool>> callback)
		{
			this.SendRequest("/Training/StartTraining", request, callback);
		}

		public void AbholenTraining(AbholungTrainingRequest request, Action<Response<TrainingReward>> callback)
		{
			this.SendRequest("/Training/AbholenTraining", request, callback);
		}

		public void BoostTraining(long gebaeudeId, Action<Response<bool>> callback)
		{
			// Only gebaeudeId is sent, so TBody is inferred as long.
			this.SendRequest("/Training/BoostTraining", gebaeudeId, callback);
		}

		public void SofortBeenden(SofortBeendenTrainingRequest request, Action<Response<TrainingReward>> callback)
		{
			this.SendRequest("/Training/SofortBeenden", request, callback);
		}
	}
}
