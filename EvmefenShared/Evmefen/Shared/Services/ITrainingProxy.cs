/*
 * AbholenTraining and SofortBeenden both hand back a TrainingReward, while StartTraining and
 * BoostTraining report only a bool.
 */
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Shared.Services
{
    public interface ITrainingProxy
    {
        void StartTraining(StartTrainingRequest request, Action<Response<bool>> callback);
        void AbholenTraining(AbholungTrainingRequest request, Action<Response<TrainingReward>> callback);
        /// <summary>
        /// Unlike its siblings, it takes a bare long gebaeudeId instead of a request object.
        /// </summary>
        void BoostTraining(long gebaeudeId, Action<Response<bool>> callback);
        void SofortBeenden(SofortBeendenTrainingRequest request, Action<Response<TrainingReward>> callback);
    }
}
