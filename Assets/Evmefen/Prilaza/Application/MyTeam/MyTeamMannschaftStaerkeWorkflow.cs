/*
 * Keeps the team-strength panel in line with the lineup: it builds a strength model from the
 * stored lineup, the current formation and the tactic slots through IStaerkeBerechnungRepository
 * and hands it to MyTeamUiMannschaftstaerkeController. The model is recomputed on lineup,
 * formation and tactic item changes. The panel hides while a player is selected and shows again on
 * deselection or return to the overview. Its highlight follows part moves on the field. The
 * four-parameter Init sets the tactic slot repository before the first model is built.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class MyTeamMannschaftStaerkeWorkflow : BaseWorkflow,
        IListenerEventPayload<MyTeamUiAufstellungEvents>,
        IListenerEventPayload<MyTeamUiSpielfeldEventPayload>,
        IListenerEventPayload<SelectionFussballspielerEventPayload>,
        IListenerEventPayload<MyTeamUiAufstellungEventPayload>
    {
        /// <summary>
        /// Panel controller, assigned by Init; every handler calls it.
        /// </summary>
        public MyTeamUiMannschaftstaerkeController Controller;

        ISpielsystemRepository spielsystemRepo;
        IFussballspielerAufstellungRepository aufstellungRepo;
        ITaktikSlotRepository taktikSlotRepository;

        public override bool StopUnlockChain => false;

        /// <summary>
        /// Returns true for every field payload, while the other handlers here return false.
        /// </summary>
        public bool IsHandled(MyTeamUiSpielfeldEventPayload eventEventPayload)
        {
            switch (eventEventPayload.Event)
            {
                case MyTeamUiSpielfeldEvent.MannschaftsteilMoved:
                    Controller.MoveMannschaftsteilHighlight(eventEventPayload.Mannschaftsteil);
                    break;
            }

            return true;
        }

        public bool IsHandled(MyTeamUiAufstellungEvents eventPayload)
        {
            switch (eventPayload)
            {
                case MyTeamUiAufstellungEvents.AufstellungChanged:
                case MyTeamUiAufstellungEvents.SpielsystemChanged:
                    UpdateController();
                    break;
                // Returning to the overview shows the panel again and removes any part highlight
                // left from the swap view.
                case MyTeamUiAufstellungEvents.BackToOverview:
                    Controller.Show();
                    Controller.HideHighlight();
                    break;
            }

            return false;
        }

        /// <summary>
        /// Tracks the selection state: the panel gives way to the selected player's view and
        /// returns on deselection.
        /// </summary>
        public bool IsHandled(SelectionFussballspielerEventPayload eventPayload)
        {
            if (eventPayload.IsSelected)
            {
                Controller.Hide();
            }
            else
            {
                Controller.Show();
            }

            return false;
        }

        public virtual bool IsHandled(MyTeamUiAufstellungEventPayload eventPayload)
        {
            // Tactic item changes arrive as a payload rather than a plain event, so they are
            // caught here to trigger the same recompute.
            if (eventPayload.Event == MyTeamUiAufstellungEvents.TaktikitemChanged)
            {
                UpdateController();
            }

            return false;
        }

        public void Init(MyTeamUiMannschaftstaerkeController controller, ISpielsystemRepository spielsystemRepo,
            IFussballspielerAufstellungRepository aufstellungRepo)
        {
            Init();
            Controller = controller;
            this.spielsystemRepo = spielsystemRepo;
            this.aufstellungRepo = aufstellungRepo;
            // The initial model is built at once, so taktikSlotRepository has to be assigned
            // already; calling this overload directly leaves it at its default.
            var aufstellung = this.aufstellungRepo.Get();
            var spielsystem = this.spielsystemRepo.GetCurrent();
            var spielerStaerkeBerechnungsRepo = IoC.Get<IStaerkeBerechnungRepository>();
            var initModel =
                spielerStaerkeBerechnungsRepo.GetMannschaftsstaerkeModel(aufstellung, spielsystem,
                    taktikSlotRepository);
            Controller.Init(IoC.Get<IClubnameRepository>().Get(), initModel, spielsystem.Name);
        }

        public void Init(MyTeamUiMannschaftstaerkeController controller, ISpielsystemRepository spielsystemRepo,
            IFussballspielerAufstellungRepository aufstellungRepo, ITaktikSlotRepository taktikSlotRepository)
        {
            // Assigned before delegating, because the three-parameter Init reads it immediately.
            this.taktikSlotRepository = taktikSlotRepository;
            Init(controller, spielsystemRepo, aufstellungRepo);
        }

        /// <summary>
        /// Repeats Init's model computation, but updates the existing panel through UpdateStaerken
        /// instead of initialising it.
        /// </summary>
        void UpdateController()
        {
            var aufstellung = aufstellungRepo.Get();
            var spielsystem = spielsystemRepo.GetCurrent();
            var spielerStaerkeBerechnungsRepo = IoC.Get<IStaerkeBerechnungRepository>();
            var initModel =
                spielerStaerkeBerechnungsRepo.GetMannschaftsstaerkeModel(aufstellung, spielsystem,
                    taktikSlotRepository);
            Controller.UpdateStaerken(initModel, spielsystem.Name);
        }
    }
}
