/*
 * Sends a ChangeTutorialProgressRequest through the tutorial proxy's SetTutorialKaitelToFinish and
 * passes the bool result to the callback, although it sits in the Training namespace.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands.Training
{
    public class SetTutorialProgressCommand : BackendCommand<ChangeTutorialProgressRequest, bool>
    {
        public SetTutorialProgressCommand(ChangeTutorialProgressRequest request, Action<bool> callback)
            : base(request, IoC.Get<ITutorialProxy>().SetTutorialKaitelToFinish, callback)
        {
        }
    }
}
