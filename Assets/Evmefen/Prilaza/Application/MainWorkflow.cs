/*
 * Runs the main screen by owning four child workflows: lootbox building, club grounds, main UI and
 * build menu. Init creates them, ControllerLoaded initializes them once the controller exists, and
 * Exit tears them down, while most listener payloads are simply forwarded to them. Init may first
 * fetch a forced match report, reduce the Euro resource by its Zuschauereinnahmen and cache its
 * players before loading the controller. Unlock works through a priority chain of pending popups,
 * driven by flags that pub/sub handlers set. ControllerLoadedAction fires only after both the
 * controller load and the club grounds' building initialization have finished, in either order.
 */
namespace Evmefen.Prilaza.Application
{
    using System;
    using System.Linq;

    using Assets.Evmefen.Prilaza.Presentation.Features.Spielbericht;
    using Evmefen.Prilaza.Application.Main;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Repositories;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
    using Evmefen.Prilaza.Domain.Repositories.Features;
    using Evmefen.Prilaza.Platform.OnResume;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Prilaza.Presentation.AvatarSystem;
    using Evmefen.Prilaza.Presentation.Features.Main;
    using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
    using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
    using Evmefen.Prilaza.Presentation.Features.Settings;
    using Evmefen.Prilaza.Presentation.Music;
    using Evmefen.Framework.Application;
    using Evmefen.Framework.Platform;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.PublishSubscribe;

    public class MainWorkflow : ControllerWorkflow<MainController>,
                                IListenerEventPayload<MainEvents>,
                                IListenerEventPayload<VereinsgelaendeEventPayload>,
                                IListenerEventPayload<SpielberichtEventPayload>,
                                IListenerEventPayload<MainEventsPayload>,
                                IListenerEventPayload<BuildMenuEventPayload>,
                                IListenerEventPayload<BaustellenEvents>,
                                IListenerEventPayload<LigaBelohnungEvents>,
                                IListenerEventPayload<AutoFocusBuildingEventPayload>
    {
        #region Public and Protected Properties

        /// <summary>
        /// OnControllerLoaded
        /// </summary>
        public Action ControllerLoadedAction { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// MainWorkflow
        /// </summary>
        public MainWorkflow() : base()
        {
        }


        /// <summary>
        /// Handles only the player-details button event, which opens a details workflow for the
        /// payload candidate's entity id. Every other event logs a warning and returns false.
        /// </summary>
        public bool IsHandled(MainEventsPayload eventPayload)
        {
            switch(eventPayload.Event)
            {
                case MainEvents.FussballspielerOpenDetailsButtonInteracted:
                    var workflow = new FussballspielerDetailsWorkflow(eventPayload.PayloadCandidate.Entity.Id);
                    workflow.Init();
                    return true;
            }

            UnityEngine.Debug.LogWarning(string.Format("The event was not handled by the main: {0}", eventPayload.Event));
            return false;
        }

        public bool IsHandled(SpielberichtEventPayload spielberichtEvent)
        {
            // An ended match report opens the Weltpokal workflow with argument 1 for a replay and
            // 0 otherwise, then fades the music back in; any other report event returns false.
            if(spielberichtEvent.Event == SpielberichtEvents.Ended)
            {
                new Evmefen.Prilaza.Application.Weltpokal.WeltpokalWorkflow(spielberichtEvent.IsReplay ? 1 : 0).Init();
                SingletonMonoBehaviour<MusicManager>.Instance.FadeIn();
                return true;
            }

            return false;
        }

        public bool IsHandled(VereinsgelaendeEventPayload eventPayload)
        {
            // The club grounds workflow always gets the event first, and its result is what this
            // method returns.
            var isHandled = vereinsgelaendeMainWorkflow.IsHandled(eventPayload);

            // AllGebaeudeInitialized is one of the two conditions for ControllerLoadedAction; the
            // attempt below only fires if ControllerLoaded has already set isInitFinished.
            if(eventPayload.Event == VereinsgelaendeEvents.AllGebaeudeInitialized)
            {
                this.isVereinsgelaendeLoaded = true;
                OnControllerLoadedAction();
            }

            return isHandled;
        }

        /// <summary>
        /// The is handled.
        /// </summary>
        /// <param name="eventPayload">The event payload.</param>
        /// <returns></returns>
        public bool IsHandled(MainEvents eventPayload)
        {
            // UpdateShadows is handled here directly, and Unlock raises it at its end; every other
            // MainEvents value goes to the UI workflow.
            if(eventPayload == MainEvents.UpdateShadows)
            {
                this.Controller.UpdateShadows();
                return true;
            }

            return uiMainWorkflow.IsHandled(eventPayload);
        }

        public bool IsHandled(BuildMenuEventPayload eventPayload)
        {
            var isHandled = buildMenuWorkflow.IsHandled(eventPayload);
            // The non-short-circuit |= makes the club grounds workflow see the event even when the
            // build menu already handled it; the result is true if either handled it.
            isHandled |= vereinsgelaendeMainWorkflow.IsHandled(eventPayload);

            return isHandled;
        }

        /// <summary>
        /// The is handled.
        /// </summary>
        /// <param name="eventPayload">The event payload.</param>
        /// <returns></returns>
        public bool IsHandled(BaustellenEvents eventPayload)
        {
            return vereinsgelaendeMainWorkflow.IsHandled(eventPayload);
        }

        public bool IsHandled(LigaBelohnungEvents eventPayload)
        {
            switch(eventPayload)
            {
                // The lootbox award event is left unhandled here, so it returns false just like
                // unknown values.
                case LigaBelohnungEvents.CollectLootBoxAward:
                    return false;

                case LigaBelohnungEvents.LigaBelohnungHasClaimed:
                    uiMainWorkflow.UpdateLigaButton();
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The is handled.
        /// </summary>
        /// <param name="eventPayload">The event payload.</param>
        /// <returns></returns>
        public bool IsHandled(AutoFocusBuildingEventPayload eventPayload)
        {
            return vereinsgelaendeMainWorkflow.IsHandled(eventPayload);
        }

        /// <summary>
        /// The child workflows are built before anything else because Lock, Unlock, Exit and the
        /// event handlers call them. Resetting spielberichtToForce stops an earlier forced report
        /// from being replayed.
        /// </summary>
        public override void Init()
        {
            spielberichtToForce = null;

            lootboxGebaeudeMainWorkflow = new LootboxGebaeudeMainWorkflow();

            vereinsgelaendeMainWorkflow = new VereinsgelaendeMainWorkflow();

            uiMainWorkflow = new UiMainWorkflow();

            buildMenuWorkflow = new BuildMenuWorkflow();

            var notice = IoC.Get<ISpielberichtRepository>().GetForcedSpielbericht();
            // A non-empty Guid means a forced match report exists. base.Init is then deferred to
            // ReceivedForcedSpielbericht, and the screen stays marked busy until the report has
            // been fetched and its players cached.
            if(notice != System.Guid.Empty)
            {
                IoC.Get<IBusyNotifier>().SetToBusy(this);
                IoC.Get<ISpielberichtRepository>().Get(notice, ReceivedForcedSpielbericht);
            }
            else
            {
                base.Init();
            }
        }

        public override void Lock()
        {
            // The UI is told it is returning from the build menu before the base and club grounds
            // are locked.
            uiMainWorkflow.IsHandled(MainEvents.ReturnFromBuildMenu);
            
            base.Lock();
            vereinsgelaendeMainWorkflow.Lock();
        }

        public override void Unlock()
        {
            // With the flag false, the OnSceneEntered override ignores any call made while
            // base.Unlock runs. It is set true afterwards so the explicit call near the end of
            // this method can go through.
            callOnSceneEntered = false;

            base.Unlock();

            callOnSceneEntered = true;
            
            IoC.Get<IIconSetter>().ClearCache();

            // this might happen when you enable a freezer
            if(this.Controller == null)
            {
                return;
            }
            
            // The order of the chain below is the priority order: at most one of lootbox recharge,
            // upgradable building, club-level rise or special offer is shown per unlock, and each
            // of these returns early.
            vereinsgelaendeMainWorkflow.Unlock();

            uiMainWorkflow.UpdateBadges();

            // A true result means the lootbox workflow took over this unlock, so nothing else is
            // shown or updated.
            if(lootboxGebaeudeMainWorkflow.OnAufladungenUpdated())
            {
                return;
            }

            if(IoC.Get<IGebaeudeStufenRepository>().HasUpgradableBuilding())
            {
                new GebaeudeStufenWorkflow().Init();
                return;
            }
            else if(isClublevelAufstieg)
            {
                ShowClublevelAufstieg();
                uiMainWorkflow.UpdateLigaButton();
                return;
            }
            else if(hasReceivedfame)
            {
                ShowUpdateFame();
            }
            else if(IoC.Get<IClubnameRepository>().CanSet())
            {
                new ClubnameWorkflow().Init();
                // Clearing the flag skips OnSceneEntered while the club name workflow is open, but
                // the club level and shadows below are still updated.
                callOnSceneEntered = false;
            }
            else if(hasSpecialOffer)
            {
                ShowSpecialOffer();
                callOnSceneEntered = false;
                return;
            }

            uiMainWorkflow.UpdateClublevel();

            OnSceneEntered();

            IoC.Get<IEventSystem>().Notify(MainEvents.UpdateShadows);
        }

        public override void Exit()
        {
            // Unsubscribes under the same type-name key that ControllerLoaded used. Children are
            // exited next, and the base class last.
            var pubsub = IoC.Get<IPublishSubscribe>();
            pubsub.Unsubscribe<ClublevelRepositoryEvents>(this.GetType().Name);
            pubsub.Unsubscribe<IOnResume>(this.GetType().Name);
            pubsub.Unsubscribe<SpecialOfferRepositoryEventData>(this.GetType().Name);

            this.lootboxGebaeudeMainWorkflow.Exit();
            this.vereinsgelaendeMainWorkflow.Exit();
            this.uiMainWorkflow.Exit();

            this.buildMenuWorkflow.Exit();

            base.Exit();
        }

        #endregion

        #region Private and Protected Methods

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The controller is initialized before the base callback, and the children after it,
            // because they attach to the controller's gameObject.
            this.Controller.Init();

            base.ControllerLoaded(isFinishedCallback);

            lootboxGebaeudeMainWorkflow.Init();

            this.vereinsgelaendeMainWorkflow.Init(this.Controller.gameObject);

            this.uiMainWorkflow.Init(this.Controller.gameObject, IoC.Get<IMainUIRepository>().Get());

            this.buildMenuWorkflow.Init(this.Controller.gameObject);

            // Subscribing only here means no club-level, resume or special-offer event can reach a
            // handler before the child workflows are initialized.
            IPublishSubscribe pubsub = IoC.Get<IPublishSubscribe>();
            pubsub.Subscribe<ClublevelRepositoryEvents>(GetType().Name, ClublevelRepositoryEvent);
            pubsub.Subscribe<IOnResume>(GetType().Name, OnResume);
            pubsub.Subscribe<SpecialOfferRepositoryEventData>(GetType().Name, OnSpecialOfferRepositoryEvents);

            // Set only when Init went through the forced-report path; the fetched report is played
            // right after the screen loads.
            if(spielberichtToForce != null)
            {
                new SpielberichtWorkflow().Init(spielberichtToForce, null, false);
            }

            isInitFinished = true;
            // Any offer flagged before loading is dropped here, so only offers announced after
            // loading reach the Unlock chain.
            hasSpecialOffer = false;
            OnControllerLoadedAction();
        }

        /// <summary>
        /// The GetScreenTyp.
        /// </summary>
        /// <returns></returns>
        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.Main;
        }

        protected override void OnSceneEntered()
        {
            // Gated by callOnSceneEntered, which Unlock clears around base.Unlock and in the club
            // name and special offer branches.
            if (this.callOnSceneEntered)
            {
                base.OnSceneEntered();
            }
        }

        #endregion

        #region Event handler

        private void OnResume(IOnResume resumeData)
        {
            IoC.Get<ILoginRepository>().HandleResume();
        }

        private void ClublevelRepositoryEvent(ClublevelRepositoryEvents clublevelRepositoryEvents)
        {
            // A club-level change flags the rise, starts an offer check for the new level and
            // shows the rise at once. A fame change updates the fame display at once. Other values
            // are ignored.
            switch(clublevelRepositoryEvents)
            {
                case ClublevelRepositoryEvents.ClublevelChanged:
                    this.isClublevelAufstieg = true;
                    HandleSpecialOfferUpdates();
                    this.ShowClublevelAufstieg();
                    break;

                case ClublevelRepositoryEvents.FameChanged:
                    this.hasReceivedfame = true;
                    this.ShowUpdateFame();
                    break;
            }
        }

        private void HandleSpecialOfferUpdates()
        {
            var clubLevel = IoC.Get<IClublevelRepository>().Get();

            // Only queries when no offer is already pending. The asynchronous result sets the flag
            // only for an offer activating at the current level: at club level 5, an offer with
            // ClublevelActivation 5 gives true, one with 4 gives false, and no offer gives false.
            if(!hasSpecialOffer)
            {
                IoC.Get<ISpecialOfferRepository>().GetOffer(clubLevel, offer => 
                {
                    if(offer == null) 
                    {
                        hasSpecialOffer = false;
                    }
                    else
                    {
                        hasSpecialOffer = offer.Entity.ClublevelActivation == clubLevel;
                    }
                });
            }
        }

        private void ShowClublevelAufstieg()
        {
            // Each Show method clears its flag before acting so the next Unlock does not show the
            // same popup again.
            this.isClublevelAufstieg = false;
            new ClublevelUpWorkflow().Init(uiMainWorkflow.Controller);
        }

        private void ShowUpdateFame()
        {
            this.hasReceivedfame = false;
            this.uiMainWorkflow.UpdateFame();
        }

        private void ShowSpecialOffer()
        {
            hasSpecialOffer = false;
            new SpecialOfferWorkflow().Init();
        }

        private void ReceivedForcedSpielbericht(SpielberichtWrapper spielbericht)
        {
            spielberichtToForce = spielbericht;
            // The Euro resource is reduced by the report's Zuschauereinnahmen before the screen
            // loads.
            IoC.Get<IResourcesRepository>().Reduce(ResourceType.Euro, spielbericht.Entity.Zuschauereinnahmen);

            // Caches the away lineup's players, skipping slots with a null entity. Only after
            // caching completes is busy cleared and base.Init run; calling base.Init directly
            // skips this class's Init, which would reset spielberichtToForce and rebuild the
            // children.
            SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine(SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler(
                spielbericht.AuswaertsAufstellung.Where(x => x.Entity != null).Select(x => x.Entity).ToArray(),
                true,
                () => 
                {
                    IoC.Get<IBusyNotifier>().SetToDone(this);
                    base.Init();
                }));
        }

        private void OnControllerLoadedAction()
        {
            // Both flags are required, so whichever of ControllerLoaded or the
            // AllGebaeudeInitialized event arrives second triggers the action; a null action is
            // skipped.
            if(!isVereinsgelaendeLoaded || !isInitFinished)
            {
                return;
            }

            if(ControllerLoadedAction != null)
            {
                ControllerLoadedAction();
            }
        }

        private void OnSpecialOfferRepositoryEvents(SpecialOfferRepositoryEventData ev)
        {
            // Events without a wrapper are ignored. NewOffer and OfferExpired both flag an offer;
            // it is shown at once if the workflow is unlocked, otherwise the Unlock chain picks it
            // up.
            if(ev.Wrapper == null)
            {
                return;
            }

            switch(ev.EventType)
            {
                case SpecialOfferRepositoryEvents.NewOffer:
                case SpecialOfferRepositoryEvents.OfferExpired:
                    hasSpecialOffer = true;

                    if(IsUnlocked)
                    {
                        ShowSpecialOffer();
                    }
                    break;
            }
        }

        #endregion

        #region Fields

        public const int TimeToWaitForGetSpielberichtInMs = 100;

        /// <summary>
        /// Set by ReceivedForcedSpielbericht, consumed in ControllerLoaded, and reset to null in
        /// Init.
        /// </summary>
        private SpielberichtWrapper spielberichtToForce;

        /// <summary>
        /// VereinsgelaendeMainWorkflow
        /// </summary>
        private VereinsgelaendeMainWorkflow vereinsgelaendeMainWorkflow;

        private UiMainWorkflow uiMainWorkflow;

        private BuildMenuWorkflow buildMenuWorkflow;

        private LootboxGebaeudeMainWorkflow lootboxGebaeudeMainWorkflow;

        /// <summary>
        /// Set by club-level events and cleared by ShowClublevelAufstieg; checked in the Unlock
        /// chain.
        /// </summary>
        private bool isClublevelAufstieg;

        private bool hasSpecialOffer;

        private bool hasReceivedfame;

        /// <summary>
        /// When false, the OnSceneEntered override does nothing.
        /// </summary>
        private bool callOnSceneEntered;

        private bool isVereinsgelaendeLoaded;

        private bool isInitFinished;

        #endregion
        
    }
}
