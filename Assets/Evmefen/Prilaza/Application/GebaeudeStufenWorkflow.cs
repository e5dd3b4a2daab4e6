/*
 * Init takes the pending upgradable building from the stage repository, which clears it there.
 * Once the controller loads, the workflow hands the building over and exits at once.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Framework.Application;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using System;

namespace Evmefen.Prilaza.Application
{
  public class GebaeudeStufenWorkflow : ControllerWorkflow<GebaeudeStufenController>
  {
    private GebaeudeWrapper upgradableBuilding;

    public override void Init()
    {
      base.Init();

      var gebaeudeStufenRepo = IoC.Get<IGebaeudeStufenRepository>();
      // Read after base.Init, and kept until ControllerLoaded passes it to the controller.
      upgradableBuilding = gebaeudeStufenRepo.GetAndClearUpgradableBuilding();
    }

    protected override void ControllerLoaded(Action isFinishedCallback)
    {
      Controller.Init(upgradableBuilding);
      // Exits right after handing over the building, without calling isFinishedCallback.
      Exit();
    }
  }
}
