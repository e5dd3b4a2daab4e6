/*
 * Shows the promotion screen for the candidate passed to the constructor. Once the controller
 * loads, it registers an exit hook that tells the event system the youth player claim has
 * completed.
 */
using Evmefen.Prilaza.Presentation.Features.FussballspielerPromotion;
using Evmefen.Prilaza.Presentation.Features.NachwuchsPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Domain.Entities;
using System;

namespace Evmefen.Prilaza.Application
{
  public class FussballspielerPromotionWorkflow : ControllerWorkflow<FussballspielerPromotionController>, IPresentationActivatable
  {
    private readonly FussballspielerCandidate content;

    public FussballspielerPromotionWorkflow(FussballspielerCandidate candidate)
    {
      content = candidate;
    }

    protected override void ControllerLoaded(Action isFinishedCallback)
    {
      // The hook is registered before Controller.Init, so the claim-completed notification is sent
      // whenever this workflow exits after loading.
      RegisterOnExit(() => IoC.Get<IEventSystem>().Notify(new NachwuchsPopupEventsPayload(NachwuchsPopupEvents.NachwuchsspielerClaimCompleted)));
      Controller.Init(content);
    }
  }
}
