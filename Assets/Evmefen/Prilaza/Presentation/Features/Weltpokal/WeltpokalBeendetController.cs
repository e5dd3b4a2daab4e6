/*
 * Tab controller that hands its UserWrapper to the view and then initialises the view. UserWrapper
 * must be set before Init, because SetupData copies it to the view only once, and later changes
 * are not passed on. Deactivation afterwards goes through the canvas group.
 */
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Framework.Presentation.Tabs;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Extensions;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalBeendetController : TabController<WeltpokalBeendetView>
    {
        public WeltpokalUserWrapper UserWrapper { get; set; }

        public WeltpokalBeendetController():base(){ }

        public override void Init()
        {
            base.Init();
            this.SetupData();
            this.view.Init();
            this.useCanvasGroupToDeactivate = true;
        }

        private void SetupData()
        {
            this.view.UserWrapper = this.UserWrapper;
        }
    }
}
