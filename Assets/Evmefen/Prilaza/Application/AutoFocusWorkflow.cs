/*
 * A workflow that, on Init, asks for the camera to focus on one building by notifying
 * FocusOnBuilding with that building's instance id. It then listens for focus events and exits
 * when FocusCompleted or FocusAborted arrives for the same id. Events for other buildings, and its
 * own FocusOnBuilding request, are left unhandled.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;

namespace Evmefen.Prilaza.Application
{
    /// <summary>
    /// Moves the camera of the club grounds to a building and ends once it is there.
    /// </summary>
    public class AutoFocusWorkflow : BaseWorkflow, IListenerEventPayload<AutoFocusBuildingEventPayload>
    {
        private readonly GebaeudeWrapper gebaeudeWrapper;

        public AutoFocusWorkflow(GebaeudeWrapper gebaeudeWrapper)
        {
            this.gebaeudeWrapper = gebaeudeWrapper;
        }

        public override void Init()
        {
            base.Init();
            EventSystem.Notify(new AutoFocusBuildingEventPayload(AutoFocusBuildingEvents.FocusOnBuilding, gebaeudeWrapper.GebaeudeInstanceId));
        }

        public bool IsHandled(AutoFocusBuildingEventPayload eventPayload)
        {
            // Filtering by instance id lets several focus workflows run side by side without
            // ending each other.
            if (eventPayload.GebaeudeInstanceId != gebaeudeWrapper.GebaeudeInstanceId)
            {
                return false;
            }

            switch (eventPayload.Event)
            {
                // Completion and abort both end the workflow, so it never waits for a focus that
                // will not finish.
                case AutoFocusBuildingEvents.FocusCompleted:
                case AutoFocusBuildingEvents.FocusAborted:
                    Exit();
                    return true;
            }

            return false;
        }
    }
}
