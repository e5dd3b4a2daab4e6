/*
 * Drives the lineup screen of the My Team view: it reacts to event-system payloads for formation
 * changes, player swaps, drag ends and player selection, writes changes through the formation and
 * lineup repositories, and pushes results to MyTeamUiAufstellungController. Lineup writes are
 * callback-based Set calls whose callbacks redraw the affected slots and then broadcast
 * AufstellungChanged, which comes back into this class and into the strength workflows. Most
 * handlers first broadcast a deselection, so a pending player selection does not survive a screen
 * action. One of the Init overloads has to run before events arrive, since every handler uses the
 * controller and repositories it stores.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class MyTeamAufstellungWorkflow : BaseWorkflow,
        IListenerEventPayload<MyTeamUiAufstellungEventPayload>,
        IListenerEventPayload<MyTeamUiAufstellungEvents>,
        IListenerEventPayload<DragControllerEvents>,
        IListenerEventPayload<SelectionFussballspielerEventPayload>,
        IListenerEventPayload<SpielStartenState>
    {
        public MyTeamUiAufstellungController Controller;

        ISpielsystemRepository spielsystemRepository;
        IFussballspielerAufstellungRepository aufstellungRepository;
        ITaktikSlotRepository taktikSlotRepo;

        /// <summary>
        /// Player currently picked on the field, or null when nothing is selected; while it is set,
        /// every other player is shown disabled.
        /// </summary>
        FussballspielerCandidate currentAufstellungCandidate;

        /// <summary>
        /// Disabled rules from the constructor, reapplied whenever the selection is cleared or the
        /// lineup changes; kept apart from the context that Init hands to the controller.
        /// </summary>
        IFussballspielerDisabled disabledConfig;

        /// <summary>
        /// Last lineup event received; ShowFussballspielerSelectView uses it as a gate.
        /// </summary>
        MyTeamUiAufstellungEvents currentAufstellungEvent;

        /// <summary>
        /// True while the swap or formation view is open, false in the overview; UpdateAufstellung
        /// reads it to reopen the same mode after a reset.
        /// </summary>
        bool hasZoomed;

        public MyTeamAufstellungWorkflow(IFussballspielerDisabled disabledConfig)
        {
            this.disabledConfig = disabledConfig;
        }

        public override bool StopUnlockChain => false;

        /// <summary>
        /// Maps each strength-panel button to the swap view for that part of the team, after
        /// clearing any selection; any other value only clears the selection.
        /// </summary>
        public bool IsHandled(MyTeamUiMannschaftsstaerkeEvents eventPayload)
        {
            DeselectFussballspieler();
            switch (eventPayload)
            {
                case MyTeamUiMannschaftsstaerkeEvents.TorButtonInteracted:
                    ShowSpielerWechseln(Mannschaftsteil.Tor);
                    break;
                case MyTeamUiMannschaftsstaerkeEvents.AbwehrButtonInteracted:
                    ShowSpielerWechseln(Mannschaftsteil.Abwehr);
                    break;
                case MyTeamUiMannschaftsstaerkeEvents.MittelfeldButtonInteracted:
                    ShowSpielerWechseln(Mannschaftsteil.Mittelfeld);
                    break;
                case MyTeamUiMannschaftsstaerkeEvents.SturmButtonInteracted:
                    ShowSpielerWechseln(Mannschaftsteil.Sturm);
                    break;
            }

            return false;
        }

        public bool IsHandled(SelectionFussballspielerEventPayload eventPayload)
        {
            if (eventPayload.IsSelected)
            {
                // Picking the already selected candidate again (compared with ==) toggles the
                // selection off and reports the event as handled.
                if (eventPayload.Fussballspieler == currentAufstellungCandidate)
                {
                    DeselectFussballspieler();
                    return true;
                }
                else
                {
                    // A different player becomes the candidate, and
                    // FussballspielerDisabledAllExceptOne disables everyone else.
                    currentAufstellungCandidate = eventPayload.Fussballspieler;
                    Controller.HandleDisabledState(new FussballspielerDisabledAllExceptOne(currentAufstellungCandidate));
                }
            }
            else
            {
                // A deselection does work only if something was selected, so the repeated deselect
                // broadcasts from the other handlers leave the controller untouched.
                if (currentAufstellungCandidate != null)
                {
                    currentAufstellungCandidate = null;
                    Controller.HandleDisabledState(disabledConfig);
                    Controller.Spielfeld.ResetSpielfeldColor();
                }
            }

            return false;
        }

        public bool IsHandled(MyTeamUiAufstellungEventPayload eventPayload)
        {
            DeselectFussballspieler();

            switch (eventPayload.Event)
            {
                case MyTeamUiAufstellungEvents.SpielsystemSelected:
                    // The redraw runs in the Set callback, after the new formation has been
                    // stored; the callback then clears the selection again and reapplies the
                    // disabled rules.
                    spielsystemRepository.Set(eventPayload.Spielsystem.Id, b =>
                    {
                        UpdateSpielsystemAndAufstellung();
                        DeselectFussballspieler();
                        UpdateDisabledState();
                    });
                    break;
                case MyTeamUiAufstellungEvents.TaktikitemChanged:
                    UpdateSpielsystemAndAufstellung();
                    break;
                case MyTeamUiAufstellungEvents.SpielerWechseln:
                    var aufstellung = aufstellungRepository.Get();
                    var candidate = eventPayload.Candidate;
                    var targetPosition = eventPayload.Position;
                    // A plain placement is tried first; it is refused only when the target is
                    // occupied and the candidate already stands elsewhere in the lineup, which
                    // calls for a swap.
                    var handled = SetFussballspielerOnEmptyPosition(aufstellung, targetPosition, candidate);

                    if (handled)
                    {
                        UpdateDisabledState();
                    }
                    else
                    {
                        // Swap case: the occupant of the target and the position that holds the
                        // candidate (found by Id) trade places. Example: candidate at P1 dropped
                        // on P2 held by B gives candidate at P2 and B at P1.
                        var targetCandidate = aufstellung[eventPayload.Position];
                        var sourceCandidate = aufstellung.FirstOrDefault(x =>
                            x.Value != null && x.Value.Id == eventPayload.Candidate.Id);
                        var sourcePosition = sourceCandidate.Key;
                        SwapFussballspielerInAufstellung(candidate, targetPosition, targetCandidate, sourcePosition);
                        UpdateDisabledState();
                    }

                    break;
            }

            return false;
        }

        public bool IsHandled(MyTeamUiAufstellungEvents eventPayload)
        {
            DeselectFussballspieler();
            // Stored before the switch so that ShowFussballspielerSelectView, called from the
            // ShowSpielerSelect case, sees that value and passes its gate.
            currentAufstellungEvent = eventPayload;
            switch (eventPayload)
            {
                case MyTeamUiAufstellungEvents.AufstellungChanged:
                case MyTeamUiAufstellungEvents.SpielsystemChanged:
                    // Both changes redraw player strengths from the stored lineup, evaluated with
                    // the tactic slot repository.
                    Controller.UpdateFussballspieler(
                        aufstellungRepository.GetSpielerStaerkeModel(taktikSlotRepo));
                    break;
                // The view-switching cases below return true; the data cases and unlisted values
                // return false.
                case MyTeamUiAufstellungEvents.SpielsystemAendernSelected:
                    Controller.Spielfeld.ResetSpielfeldColor();
                    SpielsystemAendern();
                    return true;
                case MyTeamUiAufstellungEvents.SpielerWechselnSelected:
                    ShowSpielerWechseln(Mannschaftsteil.Tor);
                    Controller.Spielfeld.ResetSpielfeldColor();
                    return true;
                case MyTeamUiAufstellungEvents.BackToOverview:
                    Controller.ShowOverview(false);
                    Controller.Spielfeld.ResetSpielfeldColor();
                    return true;
                case MyTeamUiAufstellungEvents.ShowSpielerSelect:
                    ShowFussballspielerSelectView();
                    return true;
            }

            return false;
        }

        public void ShowFussballspielerSelectView()
        {
            // The select list opens only right after a swap selection, an explicit request or a
            // lineup change; after BackToOverview, for example, the call does nothing.
            if (currentAufstellungEvent != MyTeamUiAufstellungEvents.SpielerWechselnSelected &&
                currentAufstellungEvent != MyTeamUiAufstellungEvents.ShowSpielerSelect &&
                currentAufstellungEvent != MyTeamUiAufstellungEvents.AufstellungChanged)
                return;
            var aufStellungPlayers =
                IoC.Get<IFussballspielerRepository>().GetForSelection();
            Controller.ShowFussballspielerSelectView(aufStellungPlayers, aufstellungRepository.GetEntries(),
                disabledConfig);
        }

        public bool IsHandled(DragControllerEvents eventPayload)
        {
            if (eventPayload == DragControllerEvents.EndDrag)
            {
                Controller.Spielfeld.EndDrag();
            }

            return false;
        }

        /// <summary>
        /// Stores controller and repositories; taktikSlotRepo is filled only by the five-parameter
        /// overload, and every strength model built later passes it on.
        /// </summary>
        public void Init(MyTeamUiAufstellungController controller, ISpielsystemRepository spielsystemRepo,
            IFussballspielerAufstellungRepository aufstellungRepo, IFussballspielerDisabled disabledContext)
        {
            Init();
            Controller = controller;
            Controller.SetDisabledContext(disabledContext);
            spielsystemRepository = spielsystemRepo;
            aufstellungRepository = aufstellungRepo;
        }

        public void Init(MyTeamUiAufstellungController controller, ISpielsystemRepository spielsystemRepo,
            IFussballspielerAufstellungRepository aufstellungRepo, ITaktikSlotRepository taktikRepo,
            IFussballspielerDisabled disabledContext)
        {
            // Order is free here because the shorter Init never reads taktikSlotRepo.
            Init(controller, spielsystemRepo, aufstellungRepo, disabledContext);
            taktikSlotRepo = taktikRepo;
        }

        public void ShowSpielerWechseln(Mannschaftsteil mannschaftsteil)
        {
            // Marks zoomed mode so UpdateAufstellung returns to this view instead of the overview.
            hasZoomed = true;
            Controller.ItemSelectView.Hide();
            var fussballspielerRepo = IoC.Get<IFussballspielerRepository>();

            var allSpielerForSelection = fussballspielerRepo.GetForSelection();

            var aufgestellteSpielerDictionary = aufstellungRepository.GetEntries();

            Controller.OnSpielerWechseln(mannschaftsteil, allSpielerForSelection,
                aufgestellteSpielerDictionary, disabledConfig);
        }

        public void SpielsystemAendern()
        {
            hasZoomed = true;
            // Formation mode shows the whole field, so the field zooms out and the player list is
            // hidden before the formation chooser gets the current formation and the owned
            // inventory stacks.
            Controller.Spielfeld.ZoomOut();
            Controller.SpielerSelectView.Hide();
            Controller.OnSpielsystemAendern(spielsystemRepository.GetCurrent(),
                spielsystemRepository.GetAllItemInventarStacks());
        }


        public void ShowOverview(bool showMinimalInstant)
        {
            // Clearing the flag makes the next UpdateAufstellung reopen the overview.
            hasZoomed = false;
            Controller.ItemSelectView.Hide();
            Controller.SpielerSelectView.Hide();
            Controller.ShowOverview(showMinimalInstant);
        }

        public void UpdateSpielsystemAndAufstellung()
        {
            Controller.UpdateSpielsystemAndAufstellung(GetAufstellungsModel(),
                aufstellungRepository.GetSpielerStaerkeModel(taktikSlotRepo));
        }

        public void UpdateDisabledState()
        {
            Controller.HandleDisabledState(disabledConfig);
        }

        public bool IsHandled(SpielStartenState eventPayload)
        {
            DeselectFussballspieler();

            return false;
        }
        
        /// <summary>
        /// Rebuilds the lineup from repository state and reopens the mode the user was in.
        /// ShowSpielerWechseln keeps hasZoomed true and ShowOverview is reached only when it was
        /// false, so exactly one branch runs; the swap view always reopens on the goal part.
        /// </summary>
        public void UpdateAufstellung()
        {
            Controller.ResetAufstellung(GetAufstellungsModel(),
                aufstellungRepository.GetSpielerStaerkeModel(taktikSlotRepo));
            UpdateDisabledState();

            if (hasZoomed)
                ShowSpielerWechseln(Mannschaftsteil.Tor);
            if (!hasZoomed)
                ShowOverview(true);
        }

        MyTeamUiAufstellungModel GetAufstellungsModel()
        {
            var model = new MyTeamUiAufstellungModel();

            model.Spielsystem = spielsystemRepository.GetCurrent();
            model.AufgestellteFussballspieler = aufstellungRepository.Get();
            // Important positions are computed over every key of the lineup dictionary, including
            // keys whose player is null.
            model.ImportantPositions = IoC.Get<IStaerkeBerechnungRepository>().GetImportantPositions(
                model.Spielsystem, model.AufgestellteFussballspieler.Keys.ToList());
            return model;
        }

        void DeselectFussballspieler()
        {
            // Sends a payload built without arguments; selection listeners treat one whose
            // IsSelected is false as a deselection, which here clears currentAufstellungCandidate.
            IoC.Get<IEventSystem>().Notify(new SelectionFussballspielerEventPayload());
        }

        void SwapFussballspielerInAufstellung(FussballspielerCandidate sourceCandidate,
            Fussballspielerposition targetPosition,
            FussballspielerCandidate targetCandidate, Fussballspielerposition sourcePosition)
        {
            // Chained writes: the second Set starts only inside the first callback, and
            // AufstellungChanged is sent once, after both players have been stored and redrawn.
            aufstellungRepository.Set(sourceCandidate.Entity.Id, targetPosition, resultA =>
            {
                var aufstellungsData =
                    aufstellungRepository.GetSpielerstaerkeUebersichtData(sourceCandidate, targetPosition,
                        taktikSlotRepo);
                Controller.SetFussballspieler(aufstellungsData, targetPosition);
                aufstellungRepository.Set(targetCandidate.Entity.Id, sourcePosition, resultB =>
                {
                    var aufstellungsData2 =
                        aufstellungRepository.GetSpielerstaerkeUebersichtData(targetCandidate, sourcePosition,
                            taktikSlotRepo);
                    Controller.SetFussballspieler(aufstellungsData2, sourcePosition);
                    IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.AufstellungChanged);
                });
            });
        }

        bool SetFussballspielerOnEmptyPosition(Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung,
            Fussballspielerposition targetPosition,
            FussballspielerCandidate sourceCandidate)
        {
            // Trace: target empty or missing, or candidate not yet in the lineup, gives a direct
            // write and true; only target occupied plus candidate already placed gives false.
            if (aufstellung.ContainsKey(targetPosition) && aufstellung[targetPosition] != null && aufstellung.FirstOrDefault(x =>
                    x.Value != null && x.Value.Id == sourceCandidate.Id).Value != null)
                return false;

            // Stores the candidate at the target, redraws that slot in the callback, then
            // announces the lineup change.
            aufstellungRepository.Set(sourceCandidate.Entity.Id, targetPosition, resultA =>
            {
                var aufstellungsData =
                    aufstellungRepository.GetSpielerstaerkeUebersichtData(sourceCandidate, targetPosition,
                        taktikSlotRepo);
                Controller.SetFussballspieler(aufstellungsData, targetPosition);
                IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.AufstellungChanged);
            });

            return true;
        }
    }
}
