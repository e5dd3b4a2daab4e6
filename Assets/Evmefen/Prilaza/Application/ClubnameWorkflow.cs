/*
 * Sets the club name. A SetClubnamePayload event sends the name to the repository with a callback.
 * On ClubnameChanged the workflow exits; any other result shows an error with the attempted name
 * and the minimum length. Once the controller has loaded, it receives the maximum length.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Presentation.Features.Clubname;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application
{
    public class ClubnameWorkflow
        : ControllerWorkflow<ClubnameController>,
            IListenerEventPayload<SetClubnamePayload>
    {
        /// <summary>
        /// The last submitted name, which the error view shows again.
        /// </summary>
        private string clubNameAttempt;

        public bool IsHandled(SetClubnamePayload eventPayload)
        {
            IoC.Get<IClubnameRepository>().SetClubname(eventPayload.NewClubname, this.SetClubnameCallback);
            this.clubNameAttempt = eventPayload.NewClubname;

            return true;
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            this.Controller.Init();
            // The controller is initialised before the base handling runs, and the maximum length
            // is set after it.
            base.ControllerLoaded(isFinishedCallback);

            Controller.SetMaximumNameLength(IoC.Get<IClubnameRepository>().GetMaximumLength());
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.Clubname;
        }

        private void SetClubnameCallback(SetClubnameResult setClubnameResult)
        {
            if (setClubnameResult == SetClubnameResult.ClubnameChanged)
            {
                this.Exit();
            }
            else
            {
                ClubnameModel clubnameModel = new ClubnameModel(
                    this.clubNameAttempt,
                    IoC.Get<IClubnameRepository>().GetMinimumLength());
                Controller.ShowError(setClubnameResult, clubnameModel);
            }
        }
    }
}
