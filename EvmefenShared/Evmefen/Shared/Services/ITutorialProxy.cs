/*
 * A single call sends a ChangeTutorialProgressRequest and receives a bool Response in the
 * callback.
 */
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Shared.Services
{
    public interface ITutorialProxy
    {
        void SetTutorialKaitelToFinish(ChangeTutorialProgressRequest changeTutorialProgressRequest, Action<Response<bool>> callback);
    }
}
