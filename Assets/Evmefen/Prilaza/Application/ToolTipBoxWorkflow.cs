/*
 * Shows a tooltip box. The content is stored before Init and is handed to the controller once the
 * controller has loaded, before the base loading finishes.
 */
namespace Evmefen.Prilaza.Application
{
    using System;

    using global::Evmefen.Prilaza.Domain.Entities;
    using global::Evmefen.Prilaza.Presentation.Features.SpecialOffer;
    using global::Evmefen.Framework.Application;
    using global::Evmefen.Framework.Platform.EventSystem;
    using global::Evmefen.Framework.Presentation;

    public class ToolTipBoxWorkflow : ControllerWorkflow<ToolTipBoxController>
    {
        private ToolTipBoxModel content;

        public void Init(ToolTipBoxModel content)
        {
            this.content = content;
            this.Init();
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            this.Controller.Init(this.content);
            base.ControllerLoaded(isFinishedCallback);
        }
    }
}
