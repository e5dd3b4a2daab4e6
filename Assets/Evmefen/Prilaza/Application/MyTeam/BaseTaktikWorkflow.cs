/*
 * Provides shared behaviour for a tactic-slot panel whose subclasses choose a side through
 * IsOffensiv. Slot events carry a side flag, and any event for the other side is ignored, so
 * offensive and defensive instances can both receive them. Init must run before events arrive,
 * because every handler uses Controller and slotRepository. Slot taps toggle an item selection
 * list, and set or remove requests go to the repository asynchronously; their callbacks refresh
 * the cached model. Lineup view changes and match-start states hide the panel or close everything.
 */
namespace Evmefen.Prilaza.Application.MyTeam
{
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Presentation.MyTeamUi;
    using Evmefen.Framework.Application;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.InversionOfControl;

    using System.Linq;

    public abstract class BaseTaktikWorkflow : BaseWorkflow,
                                               IListenerEventPayload<TaktikSlotEventsPayload>,
                                               IListenerEventPayload<MyTeamUiAufstellungEvents>,
                                               IListenerEventPayload<SpielStartenState>
    {
        #region Constructors

        protected BaseTaktikWorkflow()
        {
        }

        #endregion


        #region Public Methods

        public override bool StopUnlockChain
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The is handled.
        /// </summary>
        /// <param name="eventPayload">
        /// The event payload.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool IsHandled(TaktikSlotEventsPayload eventPayload)
        {
            // Side filter: an event for the other side returns false untouched.
            if(IsOffensiv() != eventPayload.IsOffensiv)
            {
                return false;
            }

            switch(eventPayload.Event)
            {
                case TaktikSlotEvents.FreeTapped:
                    this.Controller.HidePopups();
                    this.SwitchTaktikItemSelection();
                    return true;

                case TaktikSlotEvents.LockedTapped:
                    // For a locked slot, the required building level is looked up and the building
                    // is resolved through its UniqueId. Its name and level fill the popup, and the
                    // selection list is hidden.
                    var stufe = this.slotRepository.GetRequiredGebaeudeStufe(eventPayload.SlotId);
                    var gebaeude = IoC.Get<IGebaeudeRepository>().GetGebaeude(stufe.UniqueId);

                    Controller.ShowPopup(eventPayload.SlotId, IsOffensiv(), gebaeude.Name, stufe.Stufe);
                    HideTaktikItemSelection();
                    return true;

                case TaktikSlotEvents.FilledTapped:
                    this.Controller.HidePopups();
                    this.SwitchTaktikItemSelection();
                    return true;

                case TaktikSlotEvents.SetTaktikItem:
                    // Returns false immediately because the outcome arrives in the callback. On
                    // success the controller equips the item and TaktikitemChanged is raised; in
                    // every case the selection is hidden, the model reloaded and the close panel
                    // disabled.
                    this.slotRepository.SetTaktik(eventPayload.SlotId, eventPayload.ItemWrapper.Entity.Id, result =>
                    {
                        if(result)
                        {
                            Controller.EquipTaktikItem(eventPayload.SlotId, eventPayload.ItemWrapper);
                            IoC.Get<IEventSystem>().Notify(new MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents.TaktikitemChanged));
                        }
                        HideTaktikItemSelection();
                        UpdateModel();
                        
                        Controller.DisableClosePanel();
                    });
                    return false;

                case TaktikSlotEvents.RemoveTaktikItem:
                    // Mirrors SetTaktikItem: unequips and notifies only on success, and always
                    // hides the selection, reloads the model and disables the close panel.
                    this.slotRepository.RemoveTaktik(eventPayload.SlotId, result =>
                     {
                         if(result)
                         {
                             Controller.RemoveTaktikItem(eventPayload.SlotId);
                             IoC.Get<IEventSystem>().Notify(new MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents.TaktikitemChanged));
                         }
                         HideTaktikItemSelection();
                         UpdateModel();
                         
                         Controller.DisableClosePanel();
                     });
                    return false;


                case TaktikSlotEvents.CloseAll:
                    CloseAll();
                    return true;

                case TaktikSlotEvents.EnableClosePanel:
                    this.Controller.EnableClosePanel();
                    return true;

                case TaktikSlotEvents.DisableClosePanel:
                    this.Controller.DisableClosePanel();
                    return true;
            }

            return false;
        }

        public bool IsHandled(MyTeamUiAufstellungEvents eventPayload)
        {
            // Switching to the system or player-change views hides the panel, and BackToOverview
            // shows it again; every case returns false.
            switch(eventPayload)
            {
                case MyTeamUiAufstellungEvents.SpielsystemAendernSelected:
                case MyTeamUiAufstellungEvents.SpielerWechselnSelected:
                    Hide();
                    return false;

                case MyTeamUiAufstellungEvents.BackToOverview:
                    Show();
                    return false;
            }

            return false;
        }

        public bool IsHandled(SpielStartenState eventPayload)
        {
            switch (eventPayload)
            {
                // Overview, MyTeam and Enemy states close popups and the selection; the method
                // always returns false.
                case SpielStartenState.Overview:
                case SpielStartenState.MyTeam:
                case SpielStartenState.Enemy:
                    CloseAll();
                    break;
            }

            return false;
        }

        /// <summary>
        /// The init.
        /// </summary>
        /// <param name="controller">
        /// The controller.
        /// </param>
        /// <param name="taktikSlotRepo">
        /// The taktik slot repo.
        /// </param>
        public void Init(TaktikController controller,
            ITaktikSlotRepository taktikSlotRepo)
        {
            // The model is read from the repository before the controller's Init, because the
            // controller is initialized with it.
            base.Init();

            this.slotRepository = taktikSlotRepo;
            this.model = this.slotRepository.GetModel();

            this.Controller = controller;
            this.Controller.Init(this.model);
        }

        /// <summary>
        /// The show.
        /// </summary>
        public void Show()
        {
            this.Controller.Show();
        }

        /// <summary>
        /// The hide.
        /// </summary>
        public void Hide()
        {
            this.Controller.Hide();
            this.Controller.HidePopups();
            this.HideTaktikItemSelection();
        }

        public override void Exit()
        {
            base.Exit();
            this.Controller.Exit();
        }

        #endregion

        #region Public and Protected Properties

        /// <summary>
        /// Assigned in Init; every handler and helper dereferences it.
        /// </summary>
        public TaktikController Controller;
        #endregion

        #region Public and Protected Methods

        /// <summary>
        /// The is offensiv.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public abstract bool IsOffensiv();

        #endregion

        #region Fields

        protected ITaktikSlotRepository slotRepository;

        protected TaktikModel model;

        /// <summary>
        /// true wenn TaktikItemSelection aktiv ist.
        /// </summary>
        protected bool isSelectionShown;

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// The update model.
        /// </summary>
        protected void UpdateModel()
        {
            this.model = this.slotRepository.GetModel();
        }

        /// <summary>
        /// Shows or hides the taktik item selection.
        /// </summary>
        protected void SwitchTaktikItemSelection()
        {
            // Toggles the selection using isSelectionShown. Opening it also raises
            // EnableClosePanel for this side, which this class's own handler turns into
            // Controller.EnableClosePanel.
            if(this.isSelectionShown)
            {
                this.HideTaktikItemSelection();
            }
            else
            {
                this.ShowTaktikItemSelection();
                IoC.Get<IEventSystem>().Notify(new TaktikSlotEventsPayload(TaktikSlotEvents.EnableClosePanel, this.IsOffensiv()));
            }
        }

        protected void ShowTaktikItemSelection()
        {
            // Only items with Amount above zero are listed in a single tab sized to their count.
            // The cell callback indexes the filtered list by id: with 5 items of which 2 have
            // Amount 0, the tab list is {3} and ids 0 to 2 map to the remaining items.
            var items = model.Items.Where(x => x.Amount > 0).ToList();
            var tabIds = new System.Collections.Generic.List<int> { items.Count };
            Controller.ItemSelectView.Show(tabIds, true, null, (tabId, id, go) =>
            {
                var item = items[id];
                var cell = go.GetComponent<TaktikCardView>();

                cell.Init(item);
            }, false);

            this.isSelectionShown = true;
        }

        protected void HideTaktikItemSelection()
        {
            // Hiding also disables the close panel and clears isSelectionShown, so the next toggle
            // opens the list again.
            Controller.DisableClosePanel();
            Controller.ItemSelectView.Hide();
            this.isSelectionShown = false;
        }

        private void CloseAll()
        {
            // Closes popups, the selection list and the close panel together; used for CloseAll
            // slot events and the match-start states.
            Controller.HidePopups();
            HideTaktikItemSelection();
            Controller.DisableClosePanel();
        }

        #endregion
    }
}
