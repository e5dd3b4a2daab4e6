/*
 * Routes events from the club-grounds map screen to the matching sub-workflows and keeps the map's
 * per-building state icons current. Init must run first: it subscribes to HoverStateEvent, creates
 * the MyTeam workflow and hands the controller one (wrapper, map entry) pair per saved map entry;
 * Exit removes the subscription and exits the controller. The IsHandled overloads are the entry
 * points, and their return value tells the caller whether the event was consumed. The
 * construction-site workflow exists only after the AllGebaeudeInitialized event. The move-mode
 * flag is shared by the move, build-mode and build paths, and building or moving completes
 * asynchronously through repository callbacks that update the controller, publish tracking events
 * and, for builds, deduct the cost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Application.MyTeam;
using Evmefen.Prilaza.Application.Transfermarkt;
using Evmefen.Prilaza.Application.Weltpokal;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application.Main
{
    public class VereinsgelaendeMainWorkflow
    {
        public VereinsgelaendeMainWorkflow() { }

        /// <summary>
        /// Entity ids compared against wrapper.Entity.Id in the Feature branch of the Interacted
        /// handling: the Stadion id shows a not-ready prompt and the Fefa id opens the Weltpokal
        /// workflow.
        /// </summary>
        public const long StadionGebaeudeId = 1L;
        public const long TaktikschuleGebaeudeId = 2L;
        public const long FefaGebaeudeId = 3L;

        /// <summary>
        /// Created once in Init and kept, so every MyTeam interaction re-runs Init on the same
        /// instance instead of building a new workflow.
        /// </summary>
        private MyTeamUiWorkflow myTeamUiWorkflow;
        private VereinsgelaendeMainController controller;

        /// <summary>
        /// Set by EnableMoveModus and cleared by DisableBauModus and BuildBuilding; BuildBuilding
        /// reads it to decide between moving an existing building and placing a new one.
        /// </summary>
        private bool isMoveMode;
        /// <summary>
        /// Stays null until the AllGebaeudeInitialized event arrives; the Interacted path for an
        /// unfinished construction site calls into it, so that event expects this initialization to
        /// have happened first.
        /// </summary>
        private BaustelleWorkflow baustellenWorkflow;

        public void Init(GameObject mainController)
        {
            IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
            // The subscription is keyed by this type's name, and Exit unsubscribes with the same
            // key, so both must use the same name.
            publishSubscribe.Subscribe<HoverStateEvent>(GetType().Name, UpdateStateIcons);

            myTeamUiWorkflow = new MyTeamUiWorkflow();

            // The controller is the VereinsgelaendeMainController component on the passed
            // GameObject; every later call on this workflow goes through it.
            controller = mainController.GetComponent<VereinsgelaendeMainController>();
            var mapState = IoC.Get<IVereinsgelaendeRepository>().GetMapState();
            var initList = new List<Tuple<GebaeudeWrapper, MapEntry>>();
            var gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            // Pairs each saved map entry with the wrapper looked up by its InstanceId, keeping the
            // order of the saved map state.
            foreach (var entry in mapState.MapEntries)
            {
                var wrapper = gebaeudeRepository.GetGebaeudeWrapper(entry.InstanceId);
                initList.Add(new Tuple<GebaeudeWrapper, MapEntry>(wrapper, entry));
            }
            controller.Init(initList);
        }

        /// <summary>
        /// Counterpart of Init: drops the hover-state subscription so icon updates stop reaching
        /// this workflow, then exits the controller.
        /// </summary>
        public void Exit()
        {
            IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
            publishSubscribe.Unsubscribe<HoverStateEvent>(GetType().Name);

            controller.Exit();
        }

        /// <summary>
        /// Looks up the wrapper for the payload's instance id before switching, for every event,
        /// including ones that never use it. Returns true unless a branch returns false, which only
        /// Lootbox interactions and AllGebaeudeInitialized do, so the caller can pass those on.
        /// </summary>
        public bool IsHandled(VereinsgelaendeEventPayload eventPayload)
        {
            IGebaeudeRepository gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            long gebaeudeInstanceId = eventPayload.GebaeudeInstanceId;
            GebaeudeWrapper wrapper = gebaeudeRepository.GetGebaeudeWrapper(gebaeudeInstanceId);
            switch (eventPayload.Event)
            {
                case VereinsgelaendeEvents.Interacted:
                {
                    // Decision order for a tap: an unfinished site with build time left opens the
                    // site panel and stops; otherwise a claimable site is claimed; otherwise a
                    // finished building is unlocked or opened by type. A site with zero seconds
                    // left that is not yet claimable falls through both checks and nothing
                    // happens.
                    if (wrapper.GetCurrentGebaeudeInstance().IsBaustelle)
                    {
                        //show baustelle workflow immediately always
                        if (wrapper.GetRemainingBauzeit().TotalSeconds > 0)
                        {
                            // The panel receives the wrapper and the instant-completion cost that
                            // the repository computes for this instance.
                            baustellenWorkflow.Show(
                                wrapper,
                                gebaeudeRepository.GetSofortFertigstellenCosts(gebaeudeInstanceId)
                            );
                            IoC.Get<IEventSystem>().Notify(ScreenTyp.Main_GebaeudeSelektiert);
                            // Leaves the event switch, so the tap counts as handled.
                            break;
                        }
                    }

                    if (wrapper
                        .IsBaustelleClaimable())
                    {
                        // UpdateBuildingView is passed as the completion callback, so a successful
                        // claim refreshes all state icons and then the claimed building's view.
                        IoC.Get<IGebaeudeRepository>().ClaimBaustelle(
                                gebaeudeInstanceId,
                                UpdateBuildingView
                            );
                    }
                    else if (!wrapper.GetCurrentGebaeudeInstance().IsBaustelle)
                    {
                        // Level 0 means the building is not unlocked yet, so the unlock workflow
                        // opens instead of the type-specific one and the method returns at once.
                        if (wrapper.CurrentGebaeudeLevel == 0)
                        {
                            FreischaltungWorkflow freischaltungWorkflow = new FreischaltungWorkflow();
                            freischaltungWorkflow.Init(gebaeudeInstanceId);
                            return true;
                        }

                        switch (eventPayload.GebaeudeTyp)
                        {
                            case GebaeudeTyp.Training:
                                OpenTrainingsGebaeudeWorkflow(gebaeudeInstanceId);
                                break;
                            case GebaeudeTyp.Lootbox:
                                // Lootbox taps are reported as not handled so the caller can route
                                // them elsewhere.
                                return false;
                            case GebaeudeTyp.Item:
                                OpenItemGebaeudeWorkflow(gebaeudeInstanceId);
                                break;
                            case GebaeudeTyp.Feature:
                            {
                                // Feature buildings branch by entity id first; any other Feature
                                // building opens the upgrade workflow, or shows a max-level fly-up
                                // above the building once it is fully upgraded.
                                if (wrapper.Entity.Id == StadionGebaeudeId)
                                {
                                    ILoca loca = IoC.Get<ILoca>();
                                    PromptPopupWorkflow<VereinsgelaendeEventPayload> promptPopupWorkflow =
                                        new PromptPopupWorkflow<VereinsgelaendeEventPayload>();
                                    promptPopupWorkflow.Model =
                                        new PromptPopupModel<VereinsgelaendeEventPayload>
                                        {
                                            Type = PromptPopupType.Ok,
                                            Title = loca.Get("_STADION_NOT_READY_TITLE_"),
                                            InfoText = loca.Get("_STADION_NOT_READY_INFO_")
                                        };
                                    promptPopupWorkflow.Init();
                                }
                                else if (wrapper.Entity.Id == FefaGebaeudeId)
                                {
                                    OpenWeltpokal();
                                }
                                else if (!wrapper.IsBuildingMaxLevel)
                                {
                                    AufwertenWorkflow aufwertenWorkflow = new AufwertenWorkflow();
                                    aufwertenWorkflow.Init(wrapper.GebaeudeInstanceId);
                                }
                                else
                                {
                                    controller.ShowFlyUp(
                                        wrapper.GebaeudeInstanceId,
                                        IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_MAXGEBAEUDELEVEL_")
                                    );
                                }

                                break;
                            }
                            case GebaeudeTyp.Transfermarkt:
                                OpenTransfermarkt();
                                break;
                        }
                    }

                    break;
                }
                // Moving shares the build-mode setup: the controller is locked and the main menu
                // hidden until build mode is disabled or the move is committed.
                case VereinsgelaendeEvents.MoveBuilding:
                {
                    EnableMoveModus(wrapper);
                    controller.Lock();
                    IoC.Get<IEventSystem>().Notify(MainEvents.HideMainMenu);
                    break;
                }
                case VereinsgelaendeEvents.UpdateBuildingView:
                    UpdateBuildingView(wrapper);
                    break;
                case VereinsgelaendeEvents.MyTeamUiInteracted:
                    OpenMyTeamUi();
                    break;
                case VereinsgelaendeEvents.ClubhausMainUiInteracted:
                    // Consumed without any action, so the event is still reported as handled.
                    break;
                case VereinsgelaendeEvents.EnableBauModus:
                {
                    controller.EnableBauModus(eventPayload.Gebaeude);
                    controller.Lock();
                    IoC.Get<IEventSystem>().Notify(MainEvents.HideMainMenu);
                    break;
                }
                case VereinsgelaendeEvents.DisableBauModus:
                {
                    // When a move is being cancelled, the controller first puts the building back
                    // before build mode is switched off; the flag is then cleared in both cases.
                    if (isMoveMode)
                    {
                        controller.ResetMoveBuilding();
                    }

                    isMoveMode = false;
                    controller.DisableBauModus();
                    break;
                }
                case VereinsgelaendeEvents.BuildBuilding:
                {
                    BuildBuilding();
                    break;
                }
                case VereinsgelaendeEvents.AllGebaeudeInitialized:
                {
                    // The site workflow is attached under the controller's transform; returning
                    // false lets other handlers see this event too.
                    baustellenWorkflow = new BaustelleWorkflow();
                    baustellenWorkflow.Init(controller.transform);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only ShowBuildMenu is consumed; every other build-menu event returns false.
        /// </summary>
        public bool IsHandled(BuildMenuEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case BuildMenuEvents.ShowBuildMenu:
                {
                    controller.ShowBuildMenu();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With no site workflow yet, site events are reported as handled and go no further;
        /// otherwise the site workflow decides.
        /// </summary>
        public bool IsHandled(BaustellenEvents ev)
        {
            return baustellenWorkflow == null || baustellenWorkflow.IsHandled(ev);
        }

        /// <summary>
        /// Only FocusOnBuilding is consumed; the controller focuses the building with the payload's
        /// instance id.
        /// </summary>
        public bool IsHandled(AutoFocusBuildingEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case AutoFocusBuildingEvents.FocusOnBuilding:
                {
                    long gebaeudeInstanceId = eventPayload.GebaeudeInstanceId;
                    controller.FocusOnBuilding(gebaeudeInstanceId);
                    return true;
                }
            }

            return false;
        }

        public void Lock()
        {
            controller.Lock();
        }

        /// <summary>
        /// After unlocking, all hover icons are refreshed, since state changes made while the map
        /// was locked are not otherwise shown.
        /// </summary>
        public void Unlock()
        {
            controller.Unlock();
            UpdateAllGebaeudeHoverIcons();
        }

        private void UpdateAllGebaeudeHoverIcons()
        {
            UpdateStateIcons(HoverStateEvent.UpdateAllStates);
        }

        private void EnableMoveModus(GebaeudeWrapper gebaeudeWrapper)
        {
            isMoveMode = true;
            controller.EnableMoveModus(gebaeudeWrapper);
        }

        private void OpenTrainingsGebaeudeWorkflow(long gebaeudeInstanceId)
        {
            TrainingsgebaeudeWorkflow trainingsgebaeudeWorkflow = new TrainingsgebaeudeWorkflow();
            trainingsgebaeudeWorkflow.Init(gebaeudeInstanceId);
        }

        private void OpenWeltpokal()
        {
            WeltpokalWorkflow weltpokalWorkflow = new WeltpokalWorkflow();
            weltpokalWorkflow.Init();
        }

        private void OpenMyTeamUi()
        {
            myTeamUiWorkflow.Init();
        }

        private void OpenTransfermarkt()
        {
            TransfermarktWorkflow workflow = new TransfermarktWorkflow();
            workflow.Init();
        }

        private void OpenItemGebaeudeWorkflow(long gebaeudeInstanceId)
        {
            ItemGebaeudeWorkflow itemGebaeudeWorkflow = new ItemGebaeudeWorkflow(gebaeudeInstanceId);
            itemGebaeudeWorkflow.Init();
        }

        /// <summary>
        /// Maps a hover event to one or more state queries; item, feature and Transfermarkt icons
        /// are refreshed only through UpdateAllStates, which covers all six categories, and other
        /// event values are ignored.
        /// </summary>
        private void UpdateStateIcons(HoverStateEvent ev)
        {
            switch (ev)
            {
                case HoverStateEvent.UpdateTrainingStates:
                    UpdateTrainingsStateView();
                    break;
                case HoverStateEvent.UpdateBaustellenStates:
                    UpdateBaustellenStateView();
                    break;
                case HoverStateEvent.UpdateLootboxStates:
                    UpdateLootboxStateView();
                    break;
                case HoverStateEvent.UpdateAllStates:
                    UpdateTrainingsStateView();
                    UpdateItemStateView();
                    UpdateLootboxStateView();
                    UpdateFeatureStateView();
                    UpdateTransfermarktStateView();
                    UpdateBaustellenStateView();
                    break;
            }
        }

        /// <summary>
        /// Each UpdateXStateView method follows the same pattern: query the states from a
        /// repository and pass them to the matching controller update.
        /// </summary>
        private void UpdateTrainingsStateView()
        {
            var states = IoC.Get<ITrainingsRepository>()
                .GetGebaeudeStatesAndSetCacheForGebaeudeStates();
            controller.UpdateTraingBuildingStateViews(states);
        }

        private void UpdateBaustellenStateView()
        {
            var states = IoC.Get<IGebaeudeRepository>().GetCurrentBaustellenStates();
            controller.UpdateBaustellenStateViews(states);
        }

        private void UpdateItemStateView()
        {
            var states = IoC.Get<IGebaeudeRepository>().GetItemGebaeudeStates();
            controller.UpdateItemGebaeudeStateViews(states);
        }

        private void UpdateLootboxStateView()
        {
            var states = IoC.Get<ILootboxRepository>().GetLootboxGebaeudeStates();
            controller.UpdateLootboxGebaeudeStateViews(states);
        }

        private void UpdateFeatureStateView()
        {
            // Feature and Transfermarkt buildings share the general state query, filtered by
            // building type.
            var states =
                IoC.Get<IGebaeudeRepository>().GetGeneralGebaeudeStates(GebaeudeTyp.Feature);
            controller.UpdateFeatureGebaeudeStateViews(states);
        }

        private void UpdateTransfermarktStateView()
        {
            var states =
                IoC.Get<IGebaeudeRepository>().GetGeneralGebaeudeStates(GebaeudeTyp.Transfermarkt);
            controller.UpdateTransfermarktGebaeudeStateViews(states);
        }

        /// <summary>
        /// Reads the building being placed and its target map entry from the controller. In move
        /// mode the flag is cleared before the asynchronous move starts; only a successful result
        /// is tracked and makes the controller place the building, and a failed move does nothing
        /// here.
        /// </summary>
        private void BuildBuilding()
        {
            MapEntry mapEntry = controller.CurrentMapEntry;
            Gebaeude gebaeude = controller.CurrentGebaeude;

            if (isMoveMode)
            {
                isMoveMode = false;
                IoC.Get<IVereinsgelaendeRepository>().Move(
                    mapEntry.InstanceId,
                    mapEntry.SouthWestCell,
                    result =>
                    {
                        if (result)
                        {
                            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(
                                TrackingEvents.BuildingsystemBuildingMoved,
                                new BuildingInteractedTrackingProperties(gebaeude).Init()));
                            controller.PlaceBuildingAfterMove();
                        }
                    }
                );
                return;
            }

            // The conversion popup opens only when resources are short and the cost is not
            // PrilazaCoins. A short PrilazaCoins cost falls through to BuildOnVereinsgelaende,
            // where a null build result shows the not-enough-resources fly-out.
            if (!HasEnoughResourcesForGebaeude(gebaeude) && GetGebaeudeCost(gebaeude).Type != ResourceType.PrilazaCoins)
            {
                Resource cost = GetGebaeudeCost(gebaeude);
                GoldCashConversionCallbackHelper<ArrayList> callbackHelper =
                    new GoldCashConversionCallbackHelper<ArrayList>();
                // The building and map entry travel through the popup as an ArrayList, and the
                // callback casts index 0 back to Gebaeude and index 1 to MapEntry, so this order
                // must match those casts.
                callbackHelper.CallbackParams = new ArrayList()
                {
                    gebaeude,
                    mapEntry
                };
                callbackHelper.OnGoldCashComplete = arraylist =>
                {
                    // After a completed conversion, build mode is enabled again for the building
                    // before the build itself runs.
                    controller.EnableBauModus((Gebaeude) arraylist[0]);
                    BuildOnVereinsgelaende((Gebaeude) arraylist[0],
                        (MapEntry) arraylist[1]);
                };
                new GoldCashConversionPopupWorkflow(
                    cost,
                    callbackHelper
                ).Init();
                return;
            }
            BuildOnVereinsgelaende(gebaeude, mapEntry);
        }

        /// <summary>
        /// Places the building asynchronously. On success it tracks the placement, puts the new
        /// instance on the map, deducts the cost, tracks the spend and refreshes the
        /// construction-site icons; a null result only shows the not-enough-resources fly-out.
        /// </summary>
        private void BuildOnVereinsgelaende(Gebaeude gebaeude, MapEntry mapEntry)
        {
            IoC.Get<IVereinsgelaendeRepository>().Build(
                gebaeude,
                mapEntry.SouthWestCell,
                result =>
                {
                    if (result == null)
                    {
                        controller.HoverBuildMenu.ShowNotEnoughResourcesFlyOut();
                        return;
                    }

                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.BuildingsystemBuildingPlaced,
                        new BuildingInteractedTrackingProperties(gebaeude).Init()));

                    IGebaeudeRepository gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
                    GebaeudeWrapper gebaeudeWrapper = gebaeudeRepository.GetGebaeudeWrapper(result.InstanceId);
                    controller.PlaceGebaeudeOnMap(gebaeudeWrapper, result);
                    // The cost is read after the build, so the entry index is the instance count
                    // minus one. If the count includes the new instance, e.g. 0 before the build
                    // and 1 after, the check in HasEnoughResourcesForGebaeude and this deduction
                    // both read entry 0.
                    int number = gebaeudeRepository.GetInstanceCount(gebaeude.UniqueId);
                    BauEntry bauEntry = gebaeude.GetBauEntry(number - 1);
                    var cost = bauEntry.Cost;
                    IoC.Get<IResourcesRepository>().Reduce(cost.Type, cost.Value);

                    // The tracked balance is read after the reduction, and the spent amount is
                    // sent as a string with a leading minus sign.
                    ITrackingProperties resourceTrackingProperty = new ResourcesTrackingProperties(
                            IoC.Get<IResourcesRepository>().Get(cost.Type),
                            "-" + cost.Value,
                            "BuildingPurchased"
                    ).Init();
                    // Euro counts as soft cash; every other resource type is tracked as hard cash.
                    TrackingEvents resourceUsedEvent = cost.Type != ResourceType.Euro
                        ? TrackingEvents.ResourcesHardCashUsed
                        : TrackingEvents.ResourcesSoftCashUsed;
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(
                        resourceUsedEvent,
                        resourceTrackingProperty));

                    UpdateBaustellenStateView();
                }
            );
        }

        private void UpdateBuildingView(GebaeudeWrapper wrapper)
        {
            UpdateStateIcons(HoverStateEvent.UpdateAllStates);
            controller.UpdateBuildingView(wrapper);
        }

        /// <summary>
        /// Indexes the bau entries by the current instance count, so it prices the next instance:
        /// with two instances already built, entry 2 is checked.
        /// </summary>
        private bool HasEnoughResourcesForGebaeude(Gebaeude geb)
        {
            IGebaeudeRepository gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            int number = gebaeudeRepository.GetInstanceCount(geb.UniqueId);
            BauEntry bauEntry = geb.GetBauEntry(number);
            var cost = bauEntry.Cost;
            return IoC.Get<IResourcesRepository>().HasEnough(cost.Type, cost.Value);
        }

        /// <summary>
        /// Uses the same count-based index as HasEnoughResourcesForGebaeude, so both price the same
        /// next instance.
        /// </summary>
        private Resource GetGebaeudeCost(Gebaeude geb)
        {
            IGebaeudeRepository gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            int number = gebaeudeRepository.GetInstanceCount(geb.UniqueId);
            BauEntry bauEntry = geb.GetBauEntry(number);
            var cost = bauEntry.Cost;
            return cost;
        }
    }
}
