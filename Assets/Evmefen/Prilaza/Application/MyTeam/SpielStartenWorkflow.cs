/*
 * Runs the pre-match screen for a team and its opponent. The public Init stores the repositories
 * and per-match values, then asynchronously loads a SpielStartenModel and caches the opponent's
 * players before calling the parameterless Init. InitLiga and InitWeltpokal read their own
 * configuration and forward to the public Init. ControllerLoaded builds six child workflows that
 * share the same repository instances. The IsHandled overloads route tab, start-button,
 * strength-button and player-selection events. Lineup, player-detail and player-removal events
 * reload the model and refresh the start button, notifications and strengths, and Exit removes the
 * subscriptions and exits the children.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Features.Fusssballspieler;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Prilaza.Presentation.Features.LigaSystem;
using Evmefen.Prilaza.Presentation.Music;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application.MyTeam
{
    /// <summary>
    /// Receives screen-state, start-match, team-strength-button and player-selection payloads
    /// through its listener interfaces, and owns the child workflows that draw each part of the
    /// screen.
    /// </summary>
    public class SpielStartenWorkflow : TabWorkflowOld<SpielStartenController>, IPresentationActivatable, IListenerEventPayload<SpielStartenState>, IListenerEventPayload<SpielStartenEvents>, IListenerEventPayload<MyTeamUiMannschaftsstaerkeEvents>, IListenerEventPayload<SelectionFussballspielerEventPayload>
    {
        private MyTeamAufstellungWorkflow aufstellung;
        private SpielStartenMannschaftStaerkeWorkflow mannschaftStaerke;
        private MyTeamSpielerStaerkeWorkflow spielerStaerke;
        private SpielStartenGegenspielerWorkflow gegenspieler;
        private DefensivTaktikSlotWorkflow defensivTaktikSlotWorkflow;
        private OffensivTaktikWorkflow offensivTaktikSlotWorkflow;
        /// <summary>
        /// Last applied screen state, so that a repeated state payload does nothing;
        /// ControllerLoaded resets it to Overview.
        /// </summary>
        private SpielStartenState currentState;
        private ISpielsystemRepository spielsystemRepo;
        private ITaktikSlotRepository offensivtaktikSlotRepo;
        private ITaktikSlotRepository defensivtaktikSlotRepo;
        private IFussballspielerAufstellungRepository aufstellungRepo;
        private ISpielberichtRepository spielberichtRepository;
        private IGegenspielerRepository gegenspielerRepository;
        /// <summary>
        /// Set only inside repository callbacks, so it is null until the first asynchronous load
        /// has returned; UpdateModel replaces it wholesale.
        /// </summary>
        private SpielStartenModel model;
        /// <summary>
        /// Recalculated only when a liga repository event arrives, and read only when IsLiga is
        /// true.
        /// </summary>
        private bool isLigaMatchOver;
        /// <summary>
        /// Non-null only for a liga match; the public Init clears it, so only InitLiga leaves it
        /// set.
        /// </summary>
        private SpielStartenLigaInfo ligaInfo;
        private int frischeKostenProSpiel;
        private int xpProSpiel;
        private int zuschauerEinnahmen;
        private int weltpokalStufeId;

        /// <summary>
        /// True only after InitLiga has run, because every other entry path goes through the public
        /// Init, which sets ligaInfo to null.
        /// </summary>
        private bool IsLiga
        {
            get { return ligaInfo != null; }
        }

        /// <summary>
        /// Returns true without acting when the payload equals the current state, so repeated
        /// payloads are absorbed. A new state is stored and applied, and false is returned so other
        /// listeners still receive it. MyTeam reopens the lineup tab; Enemy shows the opponent's
        /// name and the defensive tactics.
        /// </summary>
        public bool IsHandled(SpielStartenState eventPayload)
        {
            if (currentState == eventPayload)
            {
                return true;
            }

            currentState = eventPayload;

            switch (eventPayload)
            {
                case SpielStartenState.Overview:
                {
                    Controller.SetHeaderLabel(model.ClubName);
                    break;
                }
                case SpielStartenState.MyTeam:
                {
                    Controller.SetHeaderLabel(model.ClubName);
                    ShowAufstellungsTab();
                    break;
                }

                case SpielStartenState.Enemy:
                {
                    Controller.SetHeaderLabel(model.GetGegenspielerName());
                    defensivTaktikSlotWorkflow.Show();
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles both payloads fully and returns true; any other payload returns false.
        /// </summary>
        public bool IsHandled(SpielStartenEvents eventPayload)
        {
            switch (eventPayload)
            {
                // The checks run in a fixed order and only the first failing one shows its fly-up
                // text. For example, with no goalkeeper and too little freshness, only the
                // goalkeeper message appears. StartMatch runs only when every check passes.
                case SpielStartenEvents.StartMatch:
                {
                    if (!model.IsTorwartInAufstellung)
                    {
                        Controller.ShowFlyUpText(IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_SPIELSTARTEN_KEINTORWART_"));
                    }
                    else if (model.IsStartMatchBlockedByTraining)
                    {
                        Controller.ShowFlyUpText(IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FLYOUT_TRAINIERT_"));
                    }
                    else if (!model.AllSpielerHaveEnoughFrische)
                    {
                        Controller.ShowFlyUpText(IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FLYOUT_NICHT_GENUG_FRISCHE_"));
                    }
                    else if (!model.EnoughFussballspieler)
                    {
                        Controller.ShowFlyUpText(
                            IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_SPIELSTARTEN_NICHTGENUGSPIELER_"));
                    }
                    else if (model.HasSperrzeiten)
                    {
                        Controller.ShowFlyUpText(IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_SPIELSTARTEN_ROTE_KARTE_"));
                    }
                    else if (isLigaMatchOver)
                    {
                        Controller.ShowFlyUpText(
                            IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_SPIELSTARTEN_SPIELABGELAUFEN_"));
                    }
                    else
                    {
                        StartMatch();
                    }

                    return true;
                }
                // Closes the open selection views and the strength highlight on my-team views
                // before switching to the opponent tab, so none of them stay visible there.
                case SpielStartenEvents.GegnerStaerkeSelected:
                {
                    Controller.AufstellungController.ItemSelectView.Hide();
                    Controller.AufstellungController.SpielerSelectView.Hide();
                    Controller.DefensivTaktikController.ItemSelectView.Hide();
                    Controller.OffensivTaktikController.ItemSelectView.Hide();
                    Controller.MannschaftsStaerkeController.MannschaftstaerkeView.HideHighlight();
                    Controller.SelectGegnerTab();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each of the four position buttons switches to the my-team tab and hides the offensive
        /// tactics. The payload is then always passed to the lineup workflow, whose result is
        /// returned.
        /// </summary>
        public bool IsHandled(MyTeamUiMannschaftsstaerkeEvents eventPayload)
        {
            switch (eventPayload)
            {
                case MyTeamUiMannschaftsstaerkeEvents.SturmButtonInteracted:
                case MyTeamUiMannschaftsstaerkeEvents.MittelfeldButtonInteracted:
                case MyTeamUiMannschaftsstaerkeEvents.AbwehrButtonInteracted:
                case MyTeamUiMannschaftsstaerkeEvents.TorButtonInteracted:
                {
                    GoToMyTeamTab();
                    offensivTaktikSlotWorkflow.Hide();
                    break;
                }
            }


            return aufstellung.IsHandled(eventPayload);
        }

        /// <summary>
        /// Hides the general information while a player is selected and shows it again otherwise.
        /// It returns false so the selection still reaches other listeners.
        /// </summary>
        public bool IsHandled(SelectionFussballspielerEventPayload eventPayload)
        {
            if (eventPayload.IsSelected)
            {
                Controller.HideGeneralInformation();
            }
            else
            {
                Controller.ShowGeneralInformation();
            }

            return false;
        }

        /// <summary>
        /// On Closed, drops the player-details subscription, which is keyed by class name as in
        /// ControllerLoaded, before the base class handles the event.
        /// </summary>
        public override bool IsHandled(PresentationEvents eventPayload)
        {
            if (eventPayload == PresentationEvents.Closed)
            {
                IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerDetailsEventPayload>(this.GetClassName());
            }

            return base.IsHandled(eventPayload);
        }

        /// <summary>
        /// Two-step asynchronous setup. The model is loaded first, then the opponent's current
        /// lineup is cached as enemy players. Only after that does the parameterless Init run and
        /// the busy state get cleared.
        /// </summary>
        public void Init(
            ISpielsystemRepository spielSystemRepo,
            IFussballspielerAufstellungRepository aufstellungRepo,
            ITaktikSlotRepository offensivtaktikSlotRepo,
            ITaktikSlotRepository defensivtaktikSlotRepo,
            ISpielberichtRepository spielberichtRepository,
            IGegenspielerRepository gegenspielerRepository,
            int frischeKosten,
            int xpProSpiel,
            int zuschauerEinnahmen
        )
        {
            this.spielsystemRepo = spielSystemRepo;
            this.aufstellungRepo = aufstellungRepo;
            this.offensivtaktikSlotRepo = offensivtaktikSlotRepo;
            this.defensivtaktikSlotRepo = defensivtaktikSlotRepo;
            this.spielberichtRepository = spielberichtRepository;
            this.gegenspielerRepository = gegenspielerRepository;
            frischeKostenProSpiel = frischeKosten;
            this.xpProSpiel = xpProSpiel;
            this.zuschauerEinnahmen = zuschauerEinnahmen;
            // Busy stays set until the caching callback below calls SetToDone.
            IoC.Get<IBusyNotifier>().SetToBusy(this);
            IoC.Get<ISpielStartenRepository>().Get(
                gegenspielerRepository,
                aufstellungRepo,
                frischeKosten,
                model =>
                {
                    this.model = model;
                    // The opponent's players are taken from the freshly loaded model's current
                    // lineup, so this cannot start before the model exists.
                    SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine(
                        SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler(
                            this
                                .model.GegenspielerWrapper.CurrentAufstellung
                                .Select(x => x.Fussballspieler)
                                .ToArray(),
                            isEnemy: true,
                            callback: () =>
                            {
                                Init();
                                IoC.Get<IBusyNotifier>().SetToDone(this);
                            }));
                }
            );
            
            // Keyed by ToString(); Exit unsubscribes with the same key. Every lineup repository
            // event triggers a full model reload.
            IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerAufstellungRepositoryEvents>(ToString(), ev =>
            {
                UpdateModel();
            });

            // Makes the plain entry path a non-liga match. InitLiga sets ligaInfo again after
            // calling this method.
            ligaInfo = null;
        }

        /// <summary>
        /// Takes freshness cost, XP and cash per match from the liga configuration. It adds
        /// tracking of whether this matchday's game is already over.
        /// </summary>
        public void InitLiga(
            LigaSpieltagWrapper spieltag,
            SpielStartenLigaInfo ligaInfo)
        {
            var _dataPackageRepo = IoC.Get<IDataPackageRepository>();
            var ligaKonfig = _dataPackageRepo.GetLigaKonfiguration();
            
            Init(
                spieltag.SpielsystemRepo,
                spieltag.AufstellungRepo,
                spieltag.OffensivTaktikSlotsRepo,
                spieltag.DefensivTaktikSlotsRepo,
                spieltag.SpielberichtRepo,
                spieltag.GegenspielerRepo,
                ligaKonfig.FrischeKostenProSpiel,
                ligaKonfig.XpErhaltProSpiel,
                ligaKonfig.CashErhaltProSpiel);
            // Must come after the Init call, because Init sets ligaInfo to null.
            this.ligaInfo = ligaInfo;
            
            isLigaMatchOver = false;

            var ligaWrapper = IoC.Get<ILigaRepository>().GetLigaWrapper();
            // On each liga repository event, leaves the screen when the liga wrapper read at
            // subscription time is no longer active. Otherwise it asks a freshly fetched wrapper
            // whether this matchday is over and updates the start button.
            IoC.Get<IPublishSubscribe>().Subscribe<LigaRepositoryEvents>(this.GetClassName(), result =>
            {
                if (!ligaWrapper.IsActive)
                {
                    Exit();
                    return;
                }
                
                isLigaMatchOver = IoC.Get<ILigaRepository>().GetLigaWrapper().IsSpielOver(this.ligaInfo.Spieltag);
                UpdateSpielStartenButton();
            });
        }

        /// <summary>
        /// Takes freshness cost, XP and cash from the configured stage of the world cup match.
        /// ligaInfo stays null from Init, so IsLiga is false on this path.
        /// </summary>
        public void InitWeltpokal(
            WeltpokalSpielWrapper spielWrapper)
        {
            var _dataPackageRepo = IoC.Get<IDataPackageRepository>();
            var konfig = _dataPackageRepo.GetWeltpokalKonfiguration();
            // Stored before Init so that ControllerLoaded can pass the stage id to the controller.
            weltpokalStufeId = spielWrapper.StufenId;
            var stufe = konfig.GetStufe(spielWrapper.StufenId);
            
            Init(
                spielWrapper.SpielsystemRepo,
                spielWrapper.AufstellungRepo,
                spielWrapper.OffensivTaktikSlotsRepo,
                spielWrapper.DefensivTaktikSlotsRepo,
                spielWrapper.SpielberichtRepo,
                spielWrapper.GegenspielerRepo,
                stufe.SpielKonfiguration.FrischeKosten,
                stufe.SpielKonfiguration.XpProSpiel,
                stufe.SpielKonfiguration.CashProSpiel);
        }

        /// <summary>
        /// The lineup workflow is created in ControllerLoaded, so it can still be null when the
        /// screen is locked or unlocked before that.
        /// </summary>
        public override void Unlock()
        {
            base.Unlock();
            if (aufstellung != null)
            {
                aufstellung.ShowFussballspielerSelectView();
            }
        }

        public override void Lock()
        {
            base.Lock();
            if (aufstellung != null)
            {
                aufstellung.Controller.SpielerSelectView.Hide();
            }
        }

        /// <summary>
        /// Removes the subscriptions added in Init, InitLiga and ControllerLoaded; the liga one
        /// exists only when ligaInfo is set. It then exits each child workflow, which assumes
        /// ControllerLoaded has created them.
        /// </summary>
        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerAufstellungRepositoryEvents>(this.ToString());
            IoC.Get<IPublishSubscribe>()
                .Unsubscribe<FussballspielerDetailsEventPayload>(this.GetClassName());
            IoC.Get<IPublishSubscribe>()
                .Unsubscribe<FussballspielerRemovedEventData>(this.GetClassName());
            if (ligaInfo != null)
            {
                IoC.Get<IPublishSubscribe>().Unsubscribe<LigaRepositoryEvents>(this.GetClassName());
            }

            aufstellung.Exit();
            mannschaftStaerke.Exit();
            spielerStaerke.Exit();
            gegenspieler.Exit();
            defensivTaktikSlotWorkflow.Exit();
            offensivTaktikSlotWorkflow.Exit();

            base.Exit();
        }

        /// <summary>
        /// Passes the model and per-match values to the controller, then builds each child workflow
        /// on its sub-controller with the shared repositories. Both the lineup workflow's
        /// constructor and its Init get their own freshness-based disabled rule built from the same
        /// cost.
        /// </summary>
        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            currentState = SpielStartenState.Overview;
            Controller.Init(model, frischeKostenProSpiel, xpProSpiel, zuschauerEinnahmen, ligaInfo,
                weltpokalStufeId);

            aufstellung = new MyTeamAufstellungWorkflow(new FussballspielerDisabledSpielStarten(frischeKostenProSpiel));
            aufstellung.Init(Controller.AufstellungController, spielsystemRepo, aufstellungRepo, offensivtaktikSlotRepo, new FussballspielerDisabledSpielStarten(frischeKostenProSpiel));

            spielerStaerke = new MyTeamSpielerStaerkeWorkflow();
            spielerStaerke.Init(Controller.SpielerstaerkeController, aufstellungRepo, offensivtaktikSlotRepo);

            mannschaftStaerke = new SpielStartenMannschaftStaerkeWorkflow();
            // The team-strength workflow receives both own and enemy strength controllers, plus
            // the opponent wrapper and both tactic repositories, so it can compare the two sides.
            mannschaftStaerke.Init(Controller.EnemyMannschaftstaerkeController,
                Controller.MannschaftsStaerkeController, spielsystemRepo, aufstellungRepo,
                model.GegenspielerWrapper, offensivtaktikSlotRepo, defensivtaktikSlotRepo);

            gegenspieler = new SpielStartenGegenspielerWorkflow();
            gegenspieler.Init(Controller.EnemyController, spielsystemRepo, aufstellungRepo,
                model.GegenspielerWrapper, defensivtaktikSlotRepo);

            defensivTaktikSlotWorkflow = new DefensivTaktikSlotWorkflow();
            defensivTaktikSlotWorkflow.Init(Controller.DefensivTaktikController, defensivtaktikSlotRepo);

            offensivTaktikSlotWorkflow = new OffensivTaktikWorkflow();
            offensivTaktikSlotWorkflow.Init(Controller.OffensivTaktikController, offensivtaktikSlotRepo);

            // Draws the initial layout first, then sets the start button and position
            // notifications from the loaded model.
            ShowInitialUi();
            UpdateSpielStartenButton();
            UpdateNotifications();
            IoC.Get<IPublishSubscribe>()
                .Subscribe<FussballspielerDetailsEventPayload>(this.GetClassName(), FussballspielerDetailsEvent);
            base.ControllerLoaded(isFinishedCallback);
            IoC.Get<IPublishSubscribe>()
                .Subscribe<FussballspielerRemovedEventData>(GetType().Name, FussballspielerRemoved);
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.SpielStarten;
        }

        /// <summary>
        /// Clears the cached tactic slots and refreshes the inventory. The opponent, world cup
        /// match plan and player repositories are refreshed only once that inventory refresh calls
        /// back.
        /// </summary>
        private static void SpielberichtUpdateRepositories()
        {
            IoC.Get<IDefensivTaktikSlotRepository>().RemoveItemsFromCache();
            IoC.Get<IOffensivTaktikSlotRepository>().RemoveItemsFromCache();
            IoC.Get<IInventarRepository>().Refresh(() =>
            {
                IoC.Get<IGegenspielerRepository>().Refresh();
                IoC.Get<IWeltpokalMatchplanRepository>().Refresh();
                IoC.Get<IFussballspielerRepository>().Refresh();
            });
        }

        /// <summary>
        /// Reloads the model asynchronously with the stored repositories and freshness cost. The
        /// start button and notifications are updated only when the new model arrives.
        /// </summary>
        private void UpdateModel()
        {
            IoC.Get<ISpielStartenRepository>().Get(gegenspielerRepository, aufstellungRepo, frischeKostenProSpiel,
                resultModel =>
                {
                    model = resultModel;
                    UpdateSpielStartenButton();
                    UpdateNotifications();
                });
        }

        /// <summary>
        /// The model decides first; for a liga match a finished matchday also disables the button.
        /// For example, possible = true with isLigaMatchOver = true gives false, while a non-liga
        /// match ignores that flag.
        /// </summary>
        private void UpdateSpielStartenButton()
        {
            var isPossible = model.IsStartMatchPossible();
            if (IsLiga)
            {
                isPossible &= !isLigaMatchOver;
            }

            Controller.SpielStartenButton.UpdateView(isPossible);
        }

        private void GoToMyTeamTab()
        {
            Controller.SelectMyTeamTab();
        }

        /// <summary>
        /// Lineup layout: team strength and offensive tactics are shown, and per-player strength is
        /// hidden.
        /// </summary>
        private void ShowAufstellungsTab()
        {
            aufstellung.ShowOverview(false);
            mannschaftStaerke.Controller.Show();
            offensivTaktikSlotWorkflow.Show();
            spielerStaerke.Controller.Hide();
        }

        /// <summary>
        /// Reacts only to UpdateFussballspieler. The model reload is asynchronous, but the player
        /// and team strengths are recomputed at once from the current system, the lineup and the
        /// offensive tactic slots.
        /// </summary>
        private void FussballspielerDetailsEvent(FussballspielerDetailsEventPayload payload)
        {
            if (payload.Event == Presentation.Features.FusssballspielerDetails.FussballspielerDetailsEvent.UpdateFussballspieler)
            {
                UpdateModel();
                var spielsystem = spielsystemRepo.GetCurrent();
                var fussballspieler = aufstellungRepo.Get();
                var staerkeRepo = IoC.Get<IStaerkeBerechnungRepository>();
                var spielerstaerkeModel = staerkeRepo.GetSpielerStaerkeModel(fussballspieler, spielsystem,
                    offensivtaktikSlotRepo);
                aufstellung.Controller.UpdateFussballspieler(spielerstaerkeModel);
                aufstellung.UpdateDisabledState();
                mannschaftStaerke.Controller.UpdateStaerken(
                    staerkeRepo.GetMannschaftsstaerkeModel(fussballspieler, spielsystem, offensivtaktikSlotRepo),
                    spielsystem.Name);
            }
        }

        /// <summary>
        /// Team strength is shown and per-player strength hidden. The lineup and the opponent side
        /// are drawn from their repositories, and disabled players are marked.
        /// </summary>
        private void ShowInitialUi()
        {
            mannschaftStaerke.Controller.Show();

            spielerStaerke.Controller.Hide();

            aufstellung.UpdateSpielsystemAndAufstellung();
            aufstellung.ShowOverview(false);
            aufstellung.UpdateDisabledState();

            gegenspieler.UpdateSpielsystemAndAufstellung();
        }

        /// <summary>
        /// Keeps the busy state until the repository answers. Only a non-null report whose state is
        /// Running counts as a start. Then repositories are refreshed, this screen is closed, the
        /// liga start is announced and the match report opens, with the liga table only for a liga
        /// match. Music fades out. Any other answer just logs and clears busy.
        /// </summary>
        private void StartMatch()
        {
            IoC.Get<IBusyNotifier>().SetToBusy(this);
            spielberichtRepository.StartMatch(spielbericht =>
            {
                if (spielbericht != null && spielbericht.Entity.State == MatchState.Running)
                {
                    SpielberichtUpdateRepositories();

                    EventSystem.Notify(PresentationEvents.Closed);
                    EventSystem.Notify(new LigaEventsPayload(LigaEvents.StartMatch));
                    new SpielberichtWorkflow().Init(spielbericht,
                        IsLiga
                            ? IoC.Get<ILigaRepository>().GetWrappedLigaTabelle()
                            : null,
                        false);
                    SingletonMonoBehaviour<MusicManager>.Instance.FadeOut();
                    IoC.Get<IBusyNotifier>().SetToDone(this);
                }
                else
                {
                    Debug.Log("No Spielsystem set");
                    IoC.Get<IBusyNotifier>().SetToDone(this);
                }
            });
        }

        /// <summary>
        /// Updates one notification each for attack, midfield, defence and goalkeeper from the
        /// model's flags.
        /// </summary>
        private void UpdateNotifications()
        {
            Controller.NotificationView.UpdateAngriff(model.IsAngriffOk);
            Controller.NotificationView.UpdateMittelfeld(model.IsMittelFeldOk);
            Controller.NotificationView.UpdateAbwehr(model.IsAbwehrOk);
            Controller.NotificationView.UpdateTorwart(model.IsTorwartOk);
        }

        /// <summary>
        /// Ignores every other player event. The system and lineup are read before the asynchronous
        /// model reload, and team strength is recomputed from them right away.
        /// </summary>
        private void FussballspielerRemoved(FussballspielerRemovedEventData eventData)
        {
            if (eventData.Event != FussballspielerEvents.FussballspielerRemoved)
            {
                return;
            }
            
            var spielsystem = spielsystemRepo.GetCurrent();
            var fussballspieler = aufstellungRepo.Get();
            var staerkeRepo = IoC.Get<IStaerkeBerechnungRepository>();
            
            UpdateModel();
            aufstellung.UpdateAufstellung();
            mannschaftStaerke.Controller.UpdateStaerken(
                staerkeRepo.GetMannschaftsstaerkeModel(fussballspieler, spielsystem, offensivtaktikSlotRepo),
                spielsystem.Name);
        }
    }
}
