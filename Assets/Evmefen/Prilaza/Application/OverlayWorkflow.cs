using System;
using Evmefen.Prilaza.Presentation.Features.Overlay;
using Evmefen.Framework.Application;

namespace Evmefen.Prilaza.Application
{
    /// <summary>
    /// A screen-wide layer over the other screens; a tap on it raises OverlayEvents.Interacted.
    /// </summary>
    public class OverlayWorkflow : ControllerWorkflow<OverlayController>
    {
        /// <summary>
        /// Fixed at construction and passed to the controller only once, on load.
        /// </summary>
        private readonly bool hideBackgroundLayer;

        public OverlayWorkflow(bool hideBackgroundLayer)
        {
            this.hideBackgroundLayer = hideBackgroundLayer;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The controller is set up before control returns to base.ControllerLoaded.
            Controller.Init(hideBackgroundLayer);
            base.ControllerLoaded(isFinishedCallback);
        }
    }
}
