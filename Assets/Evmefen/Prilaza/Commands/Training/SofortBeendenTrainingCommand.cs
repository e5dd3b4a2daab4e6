/*
 * Backend command that sends a SofortBeendenTrainingRequest through the training proxy's
 * SofortBeenden and hands the resulting TrainingReward to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands.Training
{
    public class SofortBeendenTrainingCommand : BackendCommand<SofortBeendenTrainingRequest, TrainingReward>
    {
        public SofortBeendenTrainingCommand(SofortBeendenTrainingRequest request, Action<TrainingReward> callback)
            : base(request, IoC.Get<ITrainingProxy>().SofortBeenden, callback)
        {
        }

        /// <summary>
        /// Tags this command with the SofortBeendenTraining backend event.
        /// </summary>
        public override BackendEvent BackendEvent { get { return BackendEvent.SofortBeendenTraining; } }
    }
}
