/*
 * Links a schedule controller to a league model and turns LigaSpielPlanEventsPayload events into
 * controller calls: show a given match day, or step to the next or previous match-day group.
 * LigaWorkflow creates it, pushes refreshed models through UpdateView and exits it together with
 * itself.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.LigaSystem;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;

namespace Evmefen.Prilaza.Application.LigaSystem
{
    public class LigaSpielPlanWorkflow : BaseWorkflow,
        IListenerEventPayload<LigaSpielPlanEventsPayload>
    {
        public LigaSpielPlanController Controller;

        public override bool StopUnlockChain
        {
            get { return false; }
        }

        /// <summary>
        /// base.Init runs before the controller is assigned. Controller stays null until this
        /// method is called, so the event handler, UpdateView and Exit all rely on Init having run.
        /// </summary>
        public void Init(LigaSpielPlanController controller, LigaWrapper model)
        {
            base.Init();

            Controller = controller;
            Controller.Init(model);
        }

        public bool IsHandled(LigaSpielPlanEventsPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                // Only this case reads the payload's SpielTag; the next and previous cases ignore
                // it.
                case LigaSpielPlanEvents.ShowSpieltagGruppe:
                    Controller.ShowSpieltag(eventPayload.SpielTag);
                    return true;
                case LigaSpielPlanEvents.ShowNextSpieltagGruppe:
                    Controller.ShowNextSpieltagGruppe();
                    return true;
                case LigaSpielPlanEvents.ShowPrevSpieltagGruppe:
                    Controller.ShowPrevSpieltagGruppe();
                    return true;
                default:
                    return false;
            }
        }

        public override void Exit()
        {
            // The controller is exited before the base workflow.
            Controller.Exit();
            base.Exit();
        }

        public void UpdateView(LigaWrapper ligaWrapper)
        {
            Controller.UpdateView(ligaWrapper);
        }
    }
}
