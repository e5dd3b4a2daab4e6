/*
 * Builds and runs the interactive club-grounds map. Init turns a list of (building wrapper, map
 * entry) pairs into scene objects, attaches a state view to each, and records every occupied map
 * entry so that placement can be checked against those entries and a fixed set of street
 * rectangles. Input comes from four TouchKit recognizers that Init registers and Exit removes: a
 * tap runs a building's state-view callback, a long press asks to move a building, and a pan in
 * build mode drags a preview that snaps to a 10-unit grid. Build and move mode share
 * CurrentMapEntry, buildingPreview and buildingToMove. EnableBauModus or EnableMoveModus creates
 * the preview, PlaceGebaeudeOnMap or PlaceBuildingAfterMove sets it down, and DisableBauModus
 * tears it down. Progress and results go out through the event system and publish/subscribe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Application.GebaeudeAufwerten;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Settings;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class VereinsgelaendeMainController : MonoBehaviour
    {
        /// <summary>
        /// World units per map cell. Map coordinates are multiplied by this to get scene positions,
        /// so cell (3,5) sits at world x 30, z 50, and a raycast hit is divided by it to find a
        /// cell.
        /// </summary>
        public const int GridElementSize = 10;

        public TouchCameraControl TouchCameraControl;
        /// <summary>
        /// ~0 selects every layer. It is the layer filter for the preview raycast in
        /// SetGebaeudePreviewPosition.
        /// </summary>
        public LayerMask BauModusLayerMask = ~0;
        public GameObject BuildingPreviewPrefab;
        public HoverBuildMenuView HoverBuildMenu;
        public MeshRenderer TerrainMeshRenderer;
        public Transform BuildingParent;
        public TreeView[] Trees;
        public HoverOver3DElement HoverTorserieIcons;
        public HoverOver3DElement HoverSiegesserieIcons;
        public HoverOver3DElement HoverTrainingserieIcons;
        public HoverOver3DElement HoverGratisserieIcons;
        public HoverOver3DElement HoverFlyUpText;
        
        public GameObject BuildingPlaceHolderPrefab;
        /// <summary>
        /// Compared with the tag of the collider hit when a touch starts in build mode. A match
        /// locks the camera so the finger drags the preview instead of the view.
        /// </summary>
        const string GebaeudePreviewTag = "GebaeudePreviewTag";

        /// <summary>
        /// Matched against a building's UniqueId in SetupGebaeudeStateView to decide which of the
        /// four series hover icons follows that building.
        /// </summary>
        const string TorserieLootboxBuildingUniqueId = "Lootbox_6";
        const string SiegesserieLootboxBuildingUniqueId = "Lootbox_11";
        const string TrainingSerieLootboxBuildingUniqueId = "Lootbox_12";
        const string GratisboxLootboxBuildingUnique = "Lootbox_1";

        /// <summary>
        /// Footprints of all placed buildings, used for the overlap test. EnableMoveModus takes out
        /// the entry of the building being moved so it cannot collide with itself, and
        /// DisableBauModus adds it back.
        /// </summary>
        readonly List<MapEntry> vereinsgelaendeGebaeude = new List<MapEntry>();

        /// <summary>
        /// Fetched from this GameObject in Init. The Update*StateViews methods only forward to
        /// these.
        /// </summary>
        TrainingStateDisplayController trainingStateDisplayController;
        BaustellenStateDisplayController baustellenStateDisplayController;
        ItemBuildingStateDisplayController itemBuildingStateDisplayController;
        LootboxBuildingStateDisplayController lootboxBuildingStateDisplayController;
        FeatureBuildingStateDisplayController featureBuildingStateDisplayController;
        TransfermarktBuildingStateDisplayController transfermarktBuildingStateDisplayController;

        /// <summary>
        /// Created by the Register* methods in Init, then reset and removed from TouchKit in Exit.
        /// </summary>
        TKTapRecognizer tapRecognizer;
        TKAnyTouchRecognizer anyTouchRecognizer;
        TKPanRecognizer panRecognizer;
        TKLongPressRecognizer longtapRecognizer;

        /// <summary>
        /// True from SetBaumodusConfig until DisableBauModus. It decides whether a tap or pan moves
        /// the preview or talks to buildings.
        /// </summary>
        bool isBauModus;
        bool isBauMenuShown;
        /// <summary>
        /// Counts the building config callbacks that have arrived, compared against
        /// totalGebaeudeReferenceCount to detect when every building is loaded.
        /// </summary>
        int gebaeudeLoadedReferenceCount;
        int totalGebaeudeReferenceCount;
        /// <summary>
        /// Set when build mode or the build menu changes, and cleared in LateUpdate. This blocks
        /// taps for the rest of the frame in which it was set.
        /// </summary>
        bool tapLockedForOneFrame;

        /// <summary>
        /// Footprint being placed or moved. SetGebaeudePreviewPosition rewrites its SouthWestCell
        /// on every valid raycast.
        /// </summary>
        public MapEntry CurrentMapEntry { get; private set; }
        public Gebaeude CurrentGebaeude { get; private set; }

        /// <summary>
        /// Created in SetBaumodusConfig and destroyed in DisableBauModus. MoveGebaeudeToGround and
        /// the Place methods read its GebaeudeInstance.
        /// </summary>
        BuildingPreviewView buildingPreview;
        /// <summary>
        /// Set by the long-press handler, together with its start position, before the MoveBuilding
        /// event. EnableMoveModus and ResetMoveBuilding rely on both values.
        /// </summary>
        GameObject buildingToMove;
        Vector3 buildingToMoveStartPosition;
        /// <summary>
        /// Southwest cell of the moved building before dragging began. ResetMoveBuilding restores
        /// it.
        /// </summary>
        VereinsgelaendeVector currentMapEntryStartPosition;

        private IEventSystem EventSystem
        {
            // Resolved from the container on every access rather than cached.
            get { return IoC.Get<IEventSystem>(); }
        }

        bool isTouchingScreen;
        List<MapEntry> streetParts; //Enthält alle MapEntries mit Bodyless-Gebäuden, also Street-Teile
        /// <summary>
        /// Copy of CurrentMapEntry taken at the last preview raycast. ResetMoveBuilding uses it to
        /// show the trees again under the spot the preview last covered.
        /// </summary>
        private MapEntry previousCurrentMapEntry;

        /// <summary>
        /// Uses the prefab when there is one. Otherwise it makes a placeholder scaled to the
        /// footprint, so size (2,3) gives a scale of (20,1,30), and tints it from the instance id
        /// so neighbouring placeholders look different.
        /// </summary>
        public static GameObject GetGebaeudeGameObject(GameObject prefab, VereinsgelaendeVector size, long instanceId, GameObject placeHolderPrefab)
        {
            GameObject gebaeude;
            if (prefab == null)
            {
                gebaeude = Instantiate(placeHolderPrefab);
                Vector3 scale = new Vector3(size.X, 1, size.Y) * GridElementSize;
                gebaeude.transform.localScale = scale;

                Color placeHolderColor = GetPlaceHolderColor(instanceId);
                MeshRenderer renderer = gebaeude.GetComponentInChildren<MeshRenderer>();
                renderer.material.color = placeHolderColor;
            }
            else
            {
                gebaeude = Instantiate(prefab);
            }
            return gebaeude;
        }

        /// <summary>
        /// Order matters here. The display controllers and recognizers must exist before any
        /// building callback can touch them, and the expected total is stored before any
        /// AddGebaeude call. With an empty list the counter is never incremented, so
        /// AllGebaeudeInitialized is never sent from here.
        /// </summary>
        public void Init(List<Tuple<GebaeudeWrapper, MapEntry>> gebaeudeList)
        {
            trainingStateDisplayController = GetComponent<TrainingStateDisplayController>();
            baustellenStateDisplayController = GetComponent<BaustellenStateDisplayController>();
            itemBuildingStateDisplayController = GetComponent<ItemBuildingStateDisplayController>();
            lootboxBuildingStateDisplayController = GetComponent<LootboxBuildingStateDisplayController>();
            featureBuildingStateDisplayController = GetComponent<FeatureBuildingStateDisplayController>();
            transfermarktBuildingStateDisplayController = GetComponent<TransfermarktBuildingStateDisplayController>();

            RegisterTap();
            RegisterAnyTouch();
            RegisterPan();
            RegisterLongtap();

            isBauModus = false;
            isBauMenuShown = false;
            tapLockedForOneFrame = false;

            totalGebaeudeReferenceCount = gebaeudeList.Count;

            // When no trees are assigned in the inspector, falls back to every TreeView in the
            // scene so that ShowTree and HideTree still have something to work on.
            if (Trees == null || Trees.Length == 0)
            {
                Trees = FindObjectsOfType<TreeView>();
                Debug.LogWarning("Vereinsgelaende: Please update the tree references!");
            }

            vereinsgelaendeGebaeude.Clear();
            foreach (var it in gebaeudeList)
            {
                GebaeudeWrapper gebaeudeWrapper = it.Item1;
                MapEntry mapEntry = it.Item2;

                AddGebaeude(gebaeudeWrapper, mapEntry);
            }

            // Street rectangles are only used by UpdateOverlappingTiles. They must exist before
            // any preview position is tested.
            SetupStreet();
        }

        /// <summary>
        /// Each recognizer is reset before it is removed from TouchKit.
        /// </summary>
        public void Exit()
        {
            tapRecognizer.reset();
            anyTouchRecognizer.reset();
            panRecognizer.reset();
            longtapRecognizer.reset();

            TouchKit.removeGestureRecognizer(longtapRecognizer);
            TouchKit.removeGestureRecognizer(tapRecognizer);
            TouchKit.removeGestureRecognizer(anyTouchRecognizer);
            TouchKit.removeGestureRecognizer(panRecognizer);
        }

        public void Lock()
        {
            TouchCameraControl.Lock();
        }

        public void Unlock()
        {
            TouchCameraControl.Unlock(true);
        }

        /// <summary>
        /// Starts placing a new building. The temporary entry uses InstanceId 0 and the building's
        /// footprint, and it must be assigned before SetBaumodusConfig because that call already
        /// positions the preview from CurrentMapEntry.Size.
        /// </summary>
        public void EnableBauModus(Gebaeude gebaeude)
        {
            MapEntry bauMapEntry = new MapEntry();
            bauMapEntry.InstanceId = 0;
            bauMapEntry.Size = new VereinsgelaendeVector(gebaeude.Size.X, gebaeude.Size.Y);

            CurrentMapEntry = bauMapEntry;
            SetBaumodusConfig(gebaeude);

            buildingPreview.Init(gebaeude, GridElementSize, BuildingPlaceHolderPrefab);
        }

        /// <summary>
        /// Starts moving an existing building. It requires buildingToMove, which the long-press
        /// handler sets, because that object becomes the preview's instance in place of a new one.
        /// </summary>
        public void EnableMoveModus(GebaeudeWrapper wrapper)
        {
            CurrentMapEntry = vereinsgelaendeGebaeude.FirstOrDefault(x => x.InstanceId == wrapper.GebaeudeInstanceId);
            if (CurrentMapEntry != null)
            {
                currentMapEntryStartPosition = CurrentMapEntry.SouthWestCell;
                CurrentMapEntry.InstanceId = wrapper.GebaeudeInstanceId;
            }

            // Removing the entry keeps the overlap test from reporting the building's own old
            // footprint as blocked.
            vereinsgelaendeGebaeude.Remove(CurrentMapEntry);

            SetBaumodusConfig(wrapper.Entity);

            buildingPreview.GebaeudeInstance = buildingToMove;
            buildingPreview.SetupPreviewElements(wrapper.Entity);
            // Shadows stay off while the building is dragged. MoveGebaeudeToGround or
            // ResetMoveBuilding turns them back on.
            DisableShadows(buildingToMove);

            EventSystem.Notify(MainEvents.UpdateShadows);

            HoverBuildMenu.IsMoveMode = true;
            // The building no longer covers its old footprint, so the trees there become visible
            // during the move.
            ShowTree(CurrentMapEntry);
        }

        /// <summary>
        /// Returns early when neither mode is active, so repeated calls have no effect. The tap
        /// lock stops the touch that ended the mode from also tapping a building in the same frame.
        /// </summary>
        public void DisableBauModus()
        {
            if (!isBauModus && !isBauMenuShown)
            {
                return;
            }

            isBauModus = false;
            isBauMenuShown = false;
            tapLockedForOneFrame = true;

            HoverBuildMenu.HideAll();

            if (buildingToMove != null)
            {
                // In move mode the entry comes back into the occupied list, either with the
                // SouthWestCell from the last drag or with the one ResetMoveBuilding restored.
                vereinsgelaendeGebaeude.Add(CurrentMapEntry);
                buildingToMove = null;
            }

            if (buildingPreview != null)
            {
                Destroy(buildingPreview.gameObject);
            }

            // Turns the terrain grid off. SetBaumodusConfig sets it to 1.15 when build mode
            // starts.
            TerrainMeshRenderer.material.SetFloat("_GridColorIntesity", 0.0f);

            Unlock();
        }

        /// <summary>
        /// Each Update*StateViews method re-initializes the matching display controller with fresh
        /// state. The controllers are fetched in Init, so calling these earlier dereferences a null
        /// field.
        /// </summary>
        public void UpdateTraingBuildingStateViews(TrainingStateWrapper trainingStateModel)
        {
            trainingStateDisplayController.Init(trainingStateModel);
        }

        public void UpdateBaustellenStateViews(Dictionary<long, GebaeudeWrapper> currentBaustellenStates)
        {
            baustellenStateDisplayController.Init(currentBaustellenStates);
        }

        public void UpdateItemGebaeudeStateViews(Dictionary<long, ItemGebaeudeStatesModel> itemGebaeudeStatesModel)
        {
            itemBuildingStateDisplayController.Init(itemGebaeudeStatesModel);
        }

        public void UpdateLootboxGebaeudeStateViews(Dictionary<long, LootboxGebaeudeStatesModel> itemGebaeudeStatesModel)
        {
            lootboxBuildingStateDisplayController.Init(itemGebaeudeStatesModel);
        }

        public void UpdateFeatureGebaeudeStateViews(Dictionary<long, GeneralGebaeudeStatesModel> gebaeudeStates)
        {
            featureBuildingStateDisplayController.Init(gebaeudeStates);
        }

        public void UpdateTransfermarktGebaeudeStateViews(Dictionary<long, GeneralGebaeudeStatesModel> gebaeudeStates)
        {
            transfermarktBuildingStateDisplayController.Init(gebaeudeStates);
        }

        /// <summary>
        /// A build time of zero or less puts a finished building in place straight away. Otherwise
        /// AddBaustelle also snaps the preview to the result cell before registering it. Both paths
        /// register the instance through AfterGebaeudeAdded and lower it to the ground.
        /// </summary>
        public void PlaceGebaeudeOnMap(GebaeudeWrapper wrapper, MapEntry result)
        {
            if (wrapper.Entity.Bauzeit.ToTimeSpan().TotalSeconds <= 0)
            {
                // Reparents the preview's instance under BuildingParent, so it is no longer
                // parented where it would go when the preview object is destroyed in
                // DisableBauModus.
                buildingPreview.GebaeudeInstance.transform.SetParent(BuildingParent);
                AfterGebaeudeAdded(wrapper.Entity.UniqueId, buildingPreview.GebaeudeInstance, result, wrapper);
                MoveGebaeudeToGround();
            }
            else
            {
                AddBaustelle(wrapper, result);
            }
        }

        /// <summary>
        /// Marks the 3D build menu as open, so the next tap that hits a collider sends
        /// ReturnFromBuildMenu instead of reaching a building. The frame lock keeps the tap that
        /// opened the menu from counting.
        /// </summary>
        public void ShowBuildMenu()
        {
            isBauMenuShown = true;
            tapLockedForOneFrame = true;
        }

        /// <summary>
        /// Sets a moved building down. It goes under BuildingParent before DisableBauModus destroys
        /// the preview object, and trees under the new footprint are hidden.
        /// </summary>
        public void PlaceBuildingAfterMove()
        {
            buildingPreview.GebaeudeInstance.transform.SetParent(BuildingParent);
            HideTree(CurrentMapEntry);
            MoveGebaeudeToGround();
        }

        /// <summary>
        /// Run when construction ends. Progress 1 shows the full model, and removing the
        /// construction view matters because the tap handler always prefers a construction view
        /// over the regular one on the same object.
        /// </summary>
        public void UpdateBuildingView(GebaeudeWrapper wrapper)
        {
            var buildingViewProvider = IoC.Get<IBuildingViewProvider>();
            var view = buildingViewProvider.GetBuilding(wrapper.GebaeudeInstanceId);
            if (view != null)
            {
                GameObject building = view.gameObject;
                SetGebaeudeProgress(building, 1);
                var baustellenBuildingStateView = building.GetComponent<BaustellenBuildingStateView>();
                if (baustellenBuildingStateView != null)
                {
                    Destroy(baustellenBuildingStateView);
                }
            }
        }

        /// <summary>
        /// Undoes a drag. The object and the entry's SouthWestCell go back to their start values,
        /// trees under the last preview footprint reappear, and trees under the restored footprint
        /// are hidden. Nothing happens unless a building is being moved.
        /// </summary>
        public void ResetMoveBuilding()
        {
            if (buildingToMove != null)
            {
                buildingToMove.transform.SetParent(BuildingParent);
                buildingToMove.transform.position = buildingToMoveStartPosition;
                CurrentMapEntry.SouthWestCell = currentMapEntryStartPosition;
                EnableShadows(buildingToMove);

                ShowTree(previousCurrentMapEntry);
                HideTree(CurrentMapEntry);
                EventSystem.Notify(MainEvents.UpdateShadows);
            }
        }

        /// <summary>
        /// Shows floating text above a built building. It returns silently when the building or its
        /// LabelTarget child cannot be found.
        /// </summary>
        public void ShowFlyUp(long gebaeudeInstanceId, string text)
        {
            GameObject building = GetBuiltBuilding(gebaeudeInstanceId);
            if (building == null)
            {
                return;
            }

            Transform labelTarget = building.transform.GetChildByTag("LabelTarget");
            if (labelTarget == null)
            {
                return;
            }

            HoverFlyUpText.BuildingLabelTarget = labelTarget;

            var flyUpViewComponent = HoverFlyUpText.GetComponent<FlyUpView>();
            flyUpViewComponent.Init(text);
            flyUpViewComponent.SpawnFlyUpText();
        }

        /// <summary>
        /// Moves the camera to a building's label target. When the building or its LabelTarget
        /// child is missing, it sends FocusAborted with the instance id. FocusCompleted is sent
        /// from the callback passed to FocusOn.
        /// </summary>
        public void FocusOnBuilding(long gebaeudeInstanceId)
        {
            GameObject building = GetBuiltBuilding(gebaeudeInstanceId);
            if (building == null)
            {
                Debug.LogWarning("No Building found to focus on");
                IoC.Get<IEventSystem>().Notify(new AutoFocusBuildingEventPayload(AutoFocusBuildingEvents.FocusAborted, gebaeudeInstanceId));
                return;
            }

            Transform labelTarget = building.transform.GetChildByTag("LabelTarget");
            if (labelTarget == null)
            {
                Debug.LogWarning("No Labeltarge found to focus on");
                IoC.Get<IEventSystem>().Notify(new AutoFocusBuildingEventPayload(AutoFocusBuildingEvents.FocusAborted, gebaeudeInstanceId));
                return;
            }

            TouchCameraControl.FocusOn(labelTarget, () =>
            {
                IoC.Get<IEventSystem>().Notify(new AutoFocusBuildingEventPayload(AutoFocusBuildingEvents.FocusCompleted, gebaeudeInstanceId));
            });
        }

        static void EnableShadows(GameObject obj)
        {
            ToggleShadows(obj, ShadowCastingMode.TwoSided);
        }

        static void DisableShadows(GameObject obj)
        {
            ToggleShadows(obj, ShadowCastingMode.Off);
        }

        /// <summary>
        /// Changes only the first immediate child whose layer is named "Shadow". Objects without
        /// such a child, or without a MeshRenderer on it, are left as they are.
        /// </summary>
        static void ToggleShadows(GameObject obj, ShadowCastingMode mode)
        {
            var shadowTransform = obj.transform.GetAllImmediateChildren().FirstOrDefault(x => LayerMask.LayerToName(x.gameObject.layer) == "Shadow");
            if (shadowTransform != null)
            {
                MeshRenderer shadowMeshRenderer = shadowTransform.GetComponent<MeshRenderer>();
                if (shadowMeshRenderer != null)
                {
                    shadowMeshRenderer.shadowCastingMode = mode;
                }
            }
        }

        static Color GetPlaceHolderColor(long instanceId)
        {
            long number = instanceId;
            // For instanceId 4 this gives red sin(1)+0.5 ≈ 1.34, green 0/4 = 0 and blue cos(4)+0.5
            // ≈ -0.15. Channels can fall outside 0 to 1.
            return new Color(Mathf.Sin(number / 4.0f) + 0.5f, (number % 4) / 4.0f, Mathf.Cos(number) + 0.5f);
        }

        /// <summary>
        /// Used for buildings that still need build time. The preview keeps its current height,
        /// while x and z snap to the result cell, e.g. SouthWestCell (4,7) becomes x 40, z 70.
        /// MoveGebaeudeToGround then tweens it down.
        /// </summary>
        void AddBaustelle(GebaeudeWrapper wrapper, MapEntry result)
        {
            var yPosition = buildingPreview.GebaeudeInstance.transform.position.y;

            buildingPreview.GebaeudeInstance.transform.SetParent(BuildingParent);
            buildingPreview.GebaeudeInstance.transform.position = new Vector3(result.SouthWestCell.X * GridElementSize,
                yPosition,
                result.SouthWestCell.Y * GridElementSize);

            AfterGebaeudeAdded(wrapper.Entity.UniqueId, buildingPreview.GebaeudeInstance, result, wrapper);
            MoveGebaeudeToGround();
        }

        /// <summary>
        /// Building creation happens inside the config callback. A null config is logged and
        /// produces a colored placeholder instead of the prefab. Each callback counts toward the
        /// loaded total, so the completion events follow the last callback, not the end of the Init
        /// loop.
        /// </summary>
        void AddGebaeude(GebaeudeWrapper gebaeudeWrapper, MapEntry mapEntry)
        {
            var gebaeudeProvider = IoC.Get<IGebauedeProvider>();
            gebaeudeProvider.GetGebaeudeConfig(gebaeudeWrapper.Entity, config =>
            {
                if (config == null)
                {
                    Debug.Log(string.Format("The Gebaeudeconfig for the gebaeude {0} is null. UniqueId: {1}", gebaeudeWrapper.Entity.Name,
                        gebaeudeWrapper.UniqueId));
                }

                GameObject gebaeudePrefab = config != null ? config.GebaeudePrefab : null;

                GameObject gebaeude = GetGebaeudeGameObject(gebaeudePrefab, gebaeudeWrapper.Entity.Size, gebaeudeWrapper.GebaeudeInstanceId, BuildingPlaceHolderPrefab);

                // Cell coordinates and the small height are multiplied together by the grid size,
                // so cell (2,3) lands at (20, 0.01, 30).
                gebaeude.transform.position = new Vector3(mapEntry.SouthWestCell.X, 0.001f, mapEntry.SouthWestCell.Y)*GridElementSize;
                gebaeude.transform.SetParent(BuildingParent);

                string uniqueId = gebaeudeWrapper.Entity.UniqueId;

                AfterGebaeudeAdded(uniqueId, gebaeude, mapEntry, gebaeudeWrapper);
                IncrementGebaeudeLoadedReferenceCounter();
                IoC.Get<IBuildingViewProvider>().AddBuilding(gebaeude.GetComponent<BuildingStateView>());
                
                GebaeudeStufenController.UpdateGebaeudeStufe(gebaeudeWrapper);
            });
        }

        GameObject GetBuiltBuilding(long gebaeudeInstanceId)
        {
            var view = IoC.Get<IBuildingViewProvider>().GetBuilding(gebaeudeInstanceId);
            return view != null ? view.gameObject : null;
        }

        /// <summary>
        /// Uses &gt;= rather than ==, so once the total has been reached, any further callback
        /// sends the refresh and AllGebaeudeInitialized events again. With a total of 3, the third
        /// callback sends them.
        /// </summary>
        void IncrementGebaeudeLoadedReferenceCounter()
        {
            gebaeudeLoadedReferenceCount++;
            if (gebaeudeLoadedReferenceCount >= totalGebaeudeReferenceCount)
            {
                IoC.Get<IPublishSubscribe>().Publish(HoverStateEvent.UpdateAllStates);
                EventSystem.Notify(MainEvents.UpdateShadows);
                EventSystem.Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.AllGebaeudeInitialized));
            }
        }

        /// <summary>
        /// Shared set-up for build and move mode. It creates a fresh preview under this object,
        /// switches the hover menu from the long-tap counter to its buttons aimed at the preview,
        /// places the preview under the pointer and turns the terrain grid on.
        /// </summary>
        void SetBaumodusConfig(Gebaeude gebaeude)
        {
            CurrentGebaeude = gebaeude;
            isBauModus = true;

            buildingPreview = Instantiate(BuildingPreviewPrefab).GetComponent<BuildingPreviewView>();
            buildingPreview.transform.SetParent(transform);

            StopCoroutine(LongtapCounter());
            HoverBuildMenu.ShowLongtap(false);
            HoverBuildMenu.ShowButtons(true);
            HoverBuildMenu.HideFlyOutText();
            HoverBuildMenu.BuildingLabelTarget = buildingPreview.HoverUiTarget;

            SetGebaeudePreviewPosition();

            TerrainMeshRenderer.material.SetFloat("_GridColorIntesity", 1.15f);
        }

        void MoveGebaeudeToGround()
        {
            // Tweens the instance down to y 0.01 over 0.35 seconds. Shadows are re-enabled and
            // refreshed only when the tween completes, and the callback reads buildingPreview at
            // that moment.
            iTween.MoveTo(buildingPreview.GebaeudeInstance, iTween.Hash("y", 0.01f, "time", 0.35f, "easetype", iTween.EaseType.easeInExpo, "oncomplete", new Action<object>(value =>
                                                                                                                                                    {
                                                                                                                                                        EnableShadows(buildingPreview.GebaeudeInstance);
                                                                                                                                                        EventSystem.Notify(MainEvents.UpdateShadows);
                                                                                                                                                    })));

            // Both events are sent right away, while the drop animation is still running.
            EventSystem.Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.DisableBauModus));
            EventSystem.Notify(MainEvents.ReturnFromBuildMenu);
        }

        void LateUpdate()
        {
            // Clearing here, after the frame's Update calls, means a tap lock set during a frame
            // blocks input only until that frame ends.
            tapLockedForOneFrame = false;
        }

        /// <summary>
        /// Shows every tree whose Position lies inside the rectangle spanned by the entry's four
        /// corner cells. HideTree below uses the same test.
        /// </summary>
        void ShowTree(MapEntry mapEntry)
        {
            foreach (var tree in Trees)
            {
                if (VereinsgelaendeVector.CellLiesInArea(mapEntry.SouthWestCell, mapEntry.SouthEastCell,
                                                         mapEntry.NorthEastCell, mapEntry.NorthWestCell, tree.Position))
                {
                    tree.Show();
                }
            }
        }

        void HideTree(MapEntry mapEntry)
        {
            foreach (var tree in Trees)
            {
                if (VereinsgelaendeVector.CellLiesInArea(mapEntry.SouthWestCell, mapEntry.SouthEastCell,
                                                         mapEntry.NorthEastCell, mapEntry.NorthWestCell, tree.Position))
                {
                    tree.Hide();
                }
            }
        }

        /// <summary>
        /// Common registration for every new building. The instance gets a state view and is
        /// registered with the view provider. It is then drawn at progress 0 if it is not unlocked,
        /// or given an extra construction view at progress 0.35 if it is still being built. Finally
        /// its footprint joins the occupied list and the trees under it are hidden.
        /// </summary>
        void AfterGebaeudeAdded(string uniqueId, GameObject instance, MapEntry mapEntry, GebaeudeWrapper gebaeudeWrapper)
        {
            SetupGebaeudeStateView(uniqueId, instance, mapEntry, gebaeudeWrapper);
            IoC.Get<IBuildingViewProvider>().AddBuilding(instance.GetComponent<BuildingStateView>());

            if (!gebaeudeWrapper.IsFreigeschaltet())
            {
                SetGebaeudeProgress(instance, 0);
            }
            else if (gebaeudeWrapper.GetCurrentGebaeudeInstance().IsBaustelle
                     || gebaeudeWrapper.GetRemainingBauzeit().TotalSeconds > 0)
            {
                // The hover target comes from the state view that SetupGebaeudeStateView just
                // added.
                Transform labelTarget = instance.GetComponent<BuildingStateView>().BuildingStateHoverTarget;
                BaustellenBuildingStateView baustellenComponent = instance.AddComponent<BaustellenBuildingStateView>();
                baustellenComponent.GebaeudeInstanceId = mapEntry.InstanceId;
                baustellenComponent.ZoomActive = false;
                baustellenComponent.LockAfterCallback = false;
                baustellenComponent.BuildingStateHoverTarget = labelTarget;
                baustellenComponent.IsVerschiebbar = gebaeudeWrapper.Entity.IsVerschiebbar;
                baustellenComponent.UniqueId = gebaeudeWrapper.UniqueId;
                SetGebaeudeProgress(instance, 0.35f);
            }
            vereinsgelaendeGebaeude.Add(mapEntry);
            HideTree(mapEntry);
        }

        void SetGebaeudeProgress(GameObject instance, float value)
        {
            // Writes _Progress into the material of every MeshRenderer in the hierarchy, so child
            // meshes follow the same value.
            MeshRenderer[] meshrenderer = instance.GetComponentsInChildren<MeshRenderer>();
            foreach (var mesh in meshrenderer)
            {
                mesh.material.SetFloat("_Progress", value);
            }
        }

        /// <summary>
        /// Adds the state view that matches the building type and sets whether a tap zooms and
        /// whether input locks after the callback. Hover targets and instance data are then filled
        /// in. Any type not listed in the switch is logged and falls back to a lootbox view with
        /// zoom and lock off.
        /// </summary>
        void SetupGebaeudeStateView(string uniqueId, GameObject instance, MapEntry mapEntry, GebaeudeWrapper gebaeudeWrapper)
        {
            BuildingStateView buildingStateView = null;

            switch (gebaeudeWrapper.Entity.GebaeudeTyp)
            {
                case GebaeudeTyp.Feature:
                    buildingStateView = instance.AddComponent<FeatureBuildingStateView>();
                    buildingStateView.Event = VereinsgelaendeEvents.Interacted;

                    // Among feature buildings, only the entity with Id 1 zooms. It also locks
                    // input after its callback unless it is at max level.
                    bool isClubHouse = gebaeudeWrapper.Entity.Id == 1;
                    buildingStateView.ZoomActive = isClubHouse;
                    buildingStateView.LockAfterCallback = isClubHouse && !gebaeudeWrapper.IsBuildingMaxLevel;
                    break;
                case GebaeudeTyp.Item:
                    buildingStateView = instance.AddComponent<ItemBuildingStateView>();
                    buildingStateView.Event = VereinsgelaendeEvents.Interacted;
                    buildingStateView.ZoomActive = true;
                    buildingStateView.LockAfterCallback = true;
                    break;
                case GebaeudeTyp.Training:
                    buildingStateView = instance.AddComponent<TrainingBuildingStateView>();
                    buildingStateView.Event = VereinsgelaendeEvents.Interacted;
                    buildingStateView.ZoomActive = true;
                    buildingStateView.LockAfterCallback = true;
                    break;
                case GebaeudeTyp.Lootbox:
                    buildingStateView = instance.AddComponent<LootboxBuildingStateView>();
                    buildingStateView.Event = VereinsgelaendeEvents.Interacted;
                    buildingStateView.ZoomActive = false;
                    buildingStateView.LockAfterCallback = false;
                    break;
                case GebaeudeTyp.Deko:
                    buildingStateView = instance.AddComponent<BuildingStateView>();
                    buildingStateView.Event = VereinsgelaendeEvents.Interacted;
                    buildingStateView.ZoomActive = false;
                    buildingStateView.LockAfterCallback = false;
                    break;
                case GebaeudeTyp.Transfermarkt:
                    buildingStateView = instance.AddComponent<TransfermarktBuildingStateView>();
                    buildingStateView.Event = VereinsgelaendeEvents.Interacted;
                    buildingStateView.ZoomActive = true;
                    buildingStateView.LockAfterCallback = false;
                    break;
            }

            if (buildingStateView == null)
            {
                Debug.LogError("gebaeude type is not handled!");
                buildingStateView = instance.AddComponent<LootboxBuildingStateView>();
                buildingStateView.Event = VereinsgelaendeEvents.Interacted;
                buildingStateView.ZoomActive = false;
                buildingStateView.LockAfterCallback = false;
            }

            // A child tagged LabelTarget overrides the view's hover target. Otherwise the view
            // keeps whatever target it already had.
            Transform labelTarget = instance.transform.GetChildByTag("LabelTarget");
            if (labelTarget != null)
            {
                buildingStateView.BuildingStateHoverTarget = labelTarget;
            }

            // Read after the override, so the series hover icons below follow the LabelTarget
            // child whenever the building has one.
            Transform buildingHoverTransform = buildingStateView.BuildingStateHoverTarget;
            HoverOver3DElement hover = null;
            switch (uniqueId)
            {
                case TorserieLootboxBuildingUniqueId:
                    hover = HoverTorserieIcons;
                    break;
                case SiegesserieLootboxBuildingUniqueId:
                    hover = HoverSiegesserieIcons;
                    break;
                case TrainingSerieLootboxBuildingUniqueId:
                    hover = HoverTrainingserieIcons;
                    break;
                case GratisboxLootboxBuildingUnique:
                    hover = HoverGratisserieIcons;
                    break;
            }

            if (hover != null)
            {
                hover.BuildingLabelTarget = buildingHoverTransform;
            }

            buildingStateView.GebaeudeTyp = gebaeudeWrapper.Entity.GebaeudeTyp;
            buildingStateView.GebaeudeInstanceId = mapEntry.InstanceId;
            buildingStateView.IsVerschiebbar = gebaeudeWrapper.Entity.IsVerschiebbar;
        }

        /// <summary>
        /// Input is allowed only when every check passes. A missing main camera, a pointer over UI,
        /// the one-frame tap lock, a locked camera, or a missing or non-interactable CanvasGroup on
        /// this object each block it. The tap handler turns interactable off for views with
        /// LockAfterCallback, which blocks later taps until something turns it back on.
        /// </summary>
        bool IsInteractionEnabled()
        {
            if (Camera.main == null)
            {
                return false;
            }
            if (UiExtensions.IsPointerOverUiObject())
            {
                return false;
            }
            if (tapLockedForOneFrame)
            {
                return false;
            }
            if (TouchCameraControl.IsLocked)
            {
                return false;
            }

            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                return false;
            }
            if (!canvasGroup.interactable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A tap acts only when the ray hits some collider. In build mode it moves the preview,
        /// with the build menu open it closes the menu, and otherwise it runs the callback of a
        /// BuildingStateView on the hit transform.
        /// </summary>
        void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += r =>
            {
                if (!IsInteractionEnabled())
                {
                    return;
                }

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // Check if bauModus is enabled
                    if (isBauModus)
                    {
                        SetGebaeudePreviewPosition();
                    }
                        // If the build menu is shown, pressing the 3dBuildMenu should return us from the menu
                    else if (isBauMenuShown)
                    {
                        EventSystem.Notify(MainEvents.ReturnFromBuildMenu);
                    }
                    else
                    {
                        var buildingStateViews = hit.transform.GetComponents<BuildingStateView>().ToList();
                        if (buildingStateViews.Count == 0)
                        {
                            return;
                        }

                        // A construction view is added next to the regular view in
                        // AfterGebaeudeAdded, so it takes priority while building is in progress.
                        // When there is none, Remove(null) removes nothing and the first other
                        // view is used.
                        var baustellenBuildingStateView = buildingStateViews.FirstOrDefault(x => x.GetType() == typeof(BaustellenBuildingStateView));
                        buildingStateViews.Remove(baustellenBuildingStateView);

                        var otherBuildingStateViews = buildingStateViews.FirstOrDefault();
                        var buildingStateView = baustellenBuildingStateView != null ? baustellenBuildingStateView : otherBuildingStateViews;
                        if (buildingStateView == null)
                        {
                            return;
                        }

                        if (buildingStateView.LockAfterCallback)
                        {
                            GetComponent<CanvasGroup>().interactable = false;
                        }
                        buildingStateView.Callback();
                    }
                }
            };

            TouchKit.addGestureRecognizer(tapRecognizer);
        }

        /// <summary>
        /// Drives the long-tap ring. It loops while one finger stays down and the press is shorter
        /// than the long-tap duration, and fills the ring only after the minimum time. With a
        /// minimum of 0.2 and a duration of 1.0, t 0.6 gives a fill of 0.4/0.8 = 0.5. It hides the
        /// ring when the loop ends.
        /// </summary>
        IEnumerator LongtapCounter()
        {
            float minTimetoShowLongtapCounter = IoC.Get<ITapDurationSettings>().GetMinTapDurationForLongtap();
            float longtapPressDuration = IoC.Get<ITapDurationSettings>().GetLongtapPressDuration();
            float t = 0;

            while (t <= longtapPressDuration && isTouchingScreen && Input.touchCount <= 1)
            {
                t += Time.deltaTime;
                if (t >= minTimetoShowLongtapCounter)
                {
                    if (!HoverBuildMenu.Longtap.activeSelf && !isBauModus)
                    {
                        HoverBuildMenu.ShowLongtap(true);
                    }

                    HoverBuildMenu.FillCounter((t - minTimetoShowLongtapCounter) / (longtapPressDuration - minTimetoShowLongtapCounter));
                }
                yield return new WaitForEndOfFrame();
            }

            HoverBuildMenu.ShowLongtap(false);
        }

        void RegisterAnyTouch()
        {
            anyTouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, 1920, 1080));
            // Outside build mode, a touch on a collider without a BuildingView returns before the
            // counter starts. A touch that hits nothing still starts it. In build mode, touching
            // the preview locks the camera so a pan drags the preview.
            anyTouchRecognizer.onEnteredEvent += r =>
            {
                if (!isBauModus)
                {
                    if (Camera.main != null)
                    {
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(ray, out hit))
                        {
                            var buildingView = hit.transform.GetComponent<BuildingView>();
                            if (buildingView == null)
                            {
                                return;
                            }
                            HoverBuildMenu.BuildingLabelTarget = buildingView.transform.GetChildByTag("LabelTarget");
                        }

                        isTouchingScreen = true;
                        StartCoroutine(LongtapCounter());
                    }
                }
                else
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.tag == GebaeudePreviewTag)
                        {
                            Lock();
                        }
                    }
                }
            };

            // Clearing the touch flag ends the LongtapCounter loop. In build mode it also releases
            // the camera lock taken when the touch began on the preview.
            anyTouchRecognizer.onExitedEvent += r =>
            {
                isTouchingScreen = false;

                if (!isBauModus)
                {
                    return;
                }
                Unlock();
            };

            TouchKit.addGestureRecognizer(anyTouchRecognizer);
        }

        /// <summary>
        /// Outside build mode a pan only cancels the long-tap counter. In build mode it moves the
        /// preview only while the camera is locked, which happens when the touch started on the
        /// preview.
        /// </summary>
        void RegisterPan()
        {
            panRecognizer = new TKPanRecognizer(0.5f);
            panRecognizer.minimumNumberOfTouches = 1;
            panRecognizer.gestureRecognizedEvent += r =>
            {
                if (!isBauModus)
                {
                    isTouchingScreen = false;
                    return;
                }
                if (!TouchCameraControl.IsLocked)
                {
                    return;
                }

                SetGebaeudePreviewPosition();
            };

            TouchKit.addGestureRecognizer(panRecognizer);
        }

        void RegisterLongtap()
        {
            longtapRecognizer = new TKLongPressRecognizer();
            // Uses the same duration setting as LongtapCounter, so the gesture fires at about the
            // moment the ring is full.
            longtapRecognizer.minimumPressDuration = IoC.Get<ITapDurationSettings>().GetLongtapPressDuration();
            longtapRecognizer.gestureCompleteEvent += r => { StopCoroutine(LongtapCounter()); };
            longtapRecognizer.gestureRecognizedEvent += r =>
            {
                StopCoroutine(LongtapCounter());
                if (isBauModus)
                {
                    return;
                }
                if (!IsInteractionEnabled())
                {
                    return;
                }
                if (Input.touchCount > 1)
                {
                    return;
                }

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    var buildingView = hit.transform.GetComponent<BuildingView>();
                    if (buildingView == null)
                    {
                        return;
                    }
                    // These values must be set before MoveBuilding is sent, because
                    // EnableMoveModus and ResetMoveBuilding read them.
                    buildingToMove = buildingView.gameObject;
                    buildingToMoveStartPosition = buildingView.transform.position;
                    EventSystem.Notify(new VereinsgelaendeEventPayload(
                        buildingView.GebaeudeInstanceId,
                        buildingView.GebaeudeTyp,
                        VereinsgelaendeEvents.MoveBuilding));
                }
            };

            TouchKit.addGestureRecognizer(longtapRecognizer);
        }

        /// <summary>
        /// Snaps the pointer's terrain hit to a cell and centres the footprint on it. For a hit at
        /// (73,0,48) with size (2,2), rounding gives (7,5) and subtracting (1,1) gives
        /// SouthWestCell (6,4), so the preview is drawn at (60,0,40). The overlap result colours
        /// the preview and locks or unlocks the hover menu.
        /// </summary>
        void SetGebaeudePreviewPosition()
        {
            if (Camera.main == null)
            {
                return;
            }

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1000, BauModusLayerMask))
            {
                var roundedPositionRelativeToGrid = new Vector3(Mathf.Round(hit.point.x / GridElementSize),
                                                                0,
                                                                Mathf.Round(hit.point.z / GridElementSize));

                var bottomLeftEdgePositionRelativeToGrid = roundedPositionRelativeToGrid
                    - new Vector3(CurrentMapEntry.Size.X / 2, 0, CurrentMapEntry.Size.Y / 2);
                
                CurrentMapEntry.SouthWestCell = new VereinsgelaendeVector((int) bottomLeftEdgePositionRelativeToGrid.x,
                                                                          (int) bottomLeftEdgePositionRelativeToGrid.z);

                
                var invalidPosition = UpdateOverlappingTiles();
                buildingPreview.UpdateView(bottomLeftEdgePositionRelativeToGrid * GridElementSize, invalidPosition);


                if (invalidPosition)
                {
                    HoverBuildMenu.Lock();
                }
                else
                {
                    HoverBuildMenu.Unlock();
                }

                // A new MapEntry is built here so that later writes to CurrentMapEntry do not
                // change this stored copy.
                previousCurrentMapEntry = new MapEntry{Size = CurrentMapEntry.Size, SouthWestCell = CurrentMapEntry.SouthWestCell, InstanceId = CurrentMapEntry.InstanceId};
            }
        }

        /// <summary>
        /// Both corner cells are inclusive, so (19,1) to (20,73) becomes SouthWestCell (19,1) with
        /// size (2,73).
        /// </summary>
        void AddStreetPart(int sx, int sy, int tx, int ty)
        {
            streetParts.Add(new MapEntry()
            {
                SouthWestCell = new VereinsgelaendeVector(sx, sy),
                Size = new VereinsgelaendeVector(tx - sx + 1, ty - sy + 1)
            });
        }

        /// <summary>
        /// Fixed street rectangles in cell coordinates. Some share cells with each other, which
        /// does no harm because only UpdateOverlappingTiles reads them, through Any.
        /// </summary>
        void SetupStreet()
        {
            streetParts = new List<MapEntry>();
            AddStreetPart(19, 1, 20, 73);
            AddStreetPart(29, 49, 29, 52);
            AddStreetPart(39, 43, 39, 52);
            AddStreetPart(47, 47, 47, 73);
            AddStreetPart(31, 37, 31, 42);
            AddStreetPart(44, 31, 44, 46);
            AddStreetPart(48, 31, 48, 39);
            AddStreetPart(44, 29, 45, 30);
            AddStreetPart(45, 24, 45, 28);
            AddStreetPart(10, 37, 31, 37);
            AddStreetPart(10, 30, 31, 30);
            AddStreetPart(29, 52, 39, 52);
            AddStreetPart(28, 47, 30, 48);
            AddStreetPart(39, 51, 47, 51);
            AddStreetPart(31, 42, 44, 42);
            AddStreetPart(44, 46, 61, 46);
            AddStreetPart(44, 39, 48, 39);
            AddStreetPart(48, 36, 73, 36);
            AddStreetPart(31, 31, 48, 31);
            AddStreetPart(45, 25, 46, 25);
            AddStreetPart(21, 31, 21, 36);
            AddStreetPart(21, 42, 21, 44);
            AddStreetPart(21, 44, 33, 44);
            AddStreetPart(33, 42, 33, 44);
            AddStreetPart(61, 46, 73, 50);
        }

        /// <summary>
        /// Returns true when CurrentMapEntry touches any street rectangle or any placed footprint.
        /// During a move the building's own entry is absent, so only other buildings count.
        /// </summary>
        bool UpdateOverlappingTiles()
        {
            if (streetParts.Any(entry => entry.Intersects(CurrentMapEntry)))
            {
                return true;
            }
            if (vereinsgelaendeGebaeude.Any(entry => entry.Intersects(CurrentMapEntry)))
            {
                return true;
            }
            return false;
        }
    }
}
