/*
 * Backend command that sends a StartTrainingRequest through the training proxy's StartTraining and
 * reports a bool result to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands.Training
{
    public class StartTrainingCommand : BackendCommand<StartTrainingRequest, bool>
    {
        public StartTrainingCommand(StartTrainingRequest request, Action<bool> callback)
            : base(request, IoC.Get<ITrainingProxy>().StartTraining, callback)
        {
        }

        /// <summary>
        /// Tags this command with the StartTraining backend event.
        /// </summary>
        public override BackendEvent BackendEvent { get { return BackendEvent.StartTraining; } }
    }
}
