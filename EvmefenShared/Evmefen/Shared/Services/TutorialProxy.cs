/*
 * Client for the tutorial endpoint.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;

	public class TutorialProxy : BackendProxy, ITutorialProxy
	{
		public void SetTutorialKaitelToFinish(ChangeTutorialProgressRequest changeTutorialProgressRequest, Action<Response<bool>> callback)
		{
			// The type arguments are written out but match what inference would pick from the body
			// and callback.
			this.SendRequest<bool, ChangeTutorialProgressRequest>("/Tutorial/SetTutorialKaitelToFinish", changeTutorialProgressRequest, callback);
		}
	}
}
