/*
 * Shows the strength of the selected player at their position and hides that panel on deselection
 * or on return to the overview. Values come from the lineup repository's
 * GetSpielerstaerkeUebersichtData together with the tactic slot repository, both set by the
 * three-parameter Init.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class MyTeamSpielerStaerkeWorkflow:BaseWorkflow,
        IListenerEventPayload<MyTeamUiAufstellungEvents>,
        IListenerEventPayload<SelectionFussballspielerEventPayload>
    {
        public MyTeamUiSpielerstaerkeController Controller;

        IFussballspielerAufstellungRepository aufstellungRepo;
        ITaktikSlotRepository taktikSlotRepo;

        public override bool StopUnlockChain => false;

        public void Init(MyTeamUiSpielerstaerkeController controller, IFussballspielerAufstellungRepository aufstellungRepo)
        {
            Init();
            Controller = controller;
            this.aufstellungRepo = aufstellungRepo;
        }
        
        public void Init(MyTeamUiSpielerstaerkeController controller, IFussballspielerAufstellungRepository aufstellungRepo, ITaktikSlotRepository taktikSlotRepo)
        {
            Init(controller, aufstellungRepo);
            this.taktikSlotRepo = taktikSlotRepo;
        }

        public bool IsHandled(SelectionFussballspielerEventPayload eventPayload)
        {
            if (eventPayload.IsSelected)
            {
                // The payload carries both player and position, so the strength is evaluated for
                // the slot the player stands in.
                UpdateFussballspielerStaerke(eventPayload.Fussballspieler, eventPayload.Fussballspielerposition);
            }
            else
            {
                Controller.Hide();
            }

            return false;
        }
    
        public bool IsHandled(MyTeamUiAufstellungEvents eventPayload)
        {
            switch (eventPayload)
            {
                // Only BackToOverview matters here; every other lineup event leaves the panel as
                // it is.
                case MyTeamUiAufstellungEvents.BackToOverview:
                    Controller.Hide();
                    break;
            }

            return false;
        }

        void UpdateFussballspielerStaerke(Domain.Entities.FussballspielerCandidate candidate,
            Shared.Enums.Fussballspielerposition position)
        {
            // The repository combines player, position and tactic slots into the overview data
            // that the controller displays unchanged.
            var spielerStaerkeForPosition =
                aufstellungRepo.GetSpielerstaerkeUebersichtData(candidate, position, taktikSlotRepo);
            Controller.UpdateSpielerstaerke(spielerStaerkeForPosition);
        }
    }
}
