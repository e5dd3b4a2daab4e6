/*
 * Backend command that passes a building id to the training proxy's BoostTraining and reports its
 * bool result to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands.Training
{
    public class BoostTrainingCommand : BackendCommand<long, bool>
    {
        public BoostTrainingCommand(long gebaeudeId, Action<bool> callback)
            : base(gebaeudeId, IoC.Get<ITrainingProxy>().BoostTraining, callback)
        {
        }
    }
}
