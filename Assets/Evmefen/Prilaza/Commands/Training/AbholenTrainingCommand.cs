/*
 * Backend command that sends an AbholungTrainingRequest through the training proxy's
 * AbholenTraining and hands the TrainingReward to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands.Training
{
    public class AbholenTrainingCommand : BackendCommand<AbholungTrainingRequest, TrainingReward>
    {
        public AbholenTrainingCommand(AbholungTrainingRequest request, Action<TrainingReward> callback)
            : base(request, IoC.Get<ITrainingProxy>().AbholenTraining, callback)
        {
        }

        /// <summary>
        /// Tags this command with the AbholenTraining backend event.
        /// </summary>
        public override BackendEvent BackendEvent { get { return BackendEvent.AbholenTraining; } }
    }
}
