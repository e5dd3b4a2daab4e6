/*
 * Shows and handles the construction-site panel for a building. Init must run first to find the
 * BaustelleUiController on the main UI transform, and Show stores the wrapper whose id the event
 * handlers then use. A finish request opens the in-game shop at the coins tab when instant
 * completion is not possible and leaves the panel open; otherwise completion is requested and its
 * callback tells the building area to refresh that building before hiding the panel.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Application.Main
{
    public class BaustelleWorkflow
    {
        private BaustelleUiController baustelleUiController;
        private GebaeudeWrapper gebaeudeWrapper;

        public void Init(Transform mainUiTransform)
        {
            baustelleUiController = mainUiTransform.GetComponent<BaustelleUiController>();
            baustelleUiController.Init();
        }

        public void Show(GebaeudeWrapper wrapper, int cost)
        {
            gebaeudeWrapper = wrapper;
            
            baustelleUiController.Show(gebaeudeWrapper, cost);
        }

        public bool IsHandled(BaustellenEvents ev)
        {
            switch (ev)
            {
                case BaustellenEvents.FertigstellenInteracted:
                    var repo = IoC.Get<IGebaeudeRepository>();
                    // When instant completion is refused, the shop opens instead and the event
                    // still counts as handled.
                    if (!repo.CanSofortFertigstellen(gebaeudeWrapper.GebaeudeInstanceId))
                    {
                        new IngameShopWorkflow().Init(IngameShopStartPosition.Coins);
                        return true;
                    }
                    repo.BaustelleFertigstellen(gebaeudeWrapper.GebaeudeInstanceId, () =>
                    {
                        // The lambda reads the field when the callback runs, so a Show call made
                        // before then changes which building is refreshed.
                        IoC.Get<IEventSystem>().Notify(new VereinsgelaendeEventPayload(gebaeudeWrapper.GebaeudeInstanceId, gebaeudeWrapper.Entity.GebaeudeTyp, VereinsgelaendeEvents.UpdateBuildingView));
                        Hide();
                    });
                    return true;
                case BaustellenEvents.HideView:
                    Hide();
                    return true;
            }
    
            return false;
        }

        private void Hide()
        {
            baustelleUiController.Hide();
        }
    }
}
