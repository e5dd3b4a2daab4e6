/*
 * Creates and refreshes hover labels for item buildings. Init collects the active
 * ItemBuildingStateView components below BuildingsParent and looks up each view's
 * GebaeudeInstanceId in the supplied map of ItemGebaeudeStatesModel. Matches go to AddStateView.
 * AddStateView holds one ItemBuildingStateHoverView per instance id: an existing label is
 * re-initialised with the new model, and a missing one is instantiated from StatePrefab under
 * PrefabParent, pointed at the building's hover target, initialised and recorded. Buildings
 * without a model are skipped and keep any label they already have.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Features;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class ItemBuildingStateDisplayController : BaseBuildingStateDisplayController
    {
        /// <summary>
        /// One label per building instance id; entries are only ever added, so a label survives
        /// repeated Init calls.
        /// </summary>
        private readonly Dictionary<long, ItemBuildingStateHoverView> activeHoverviews = new Dictionary<long, ItemBuildingStateHoverView>();
        
        public ItemBuildingStateDisplayController()
        {
            
        }

        public void Init(Dictionary<long, ItemGebaeudeStatesModel> gebaeudeStatesModel)
        {
            // buildings are active, wrapper was initialized and hover views can be visualized
            var activeBuildingViews = new List<ItemBuildingStateView>(BuildingsParent.GetComponentsInChildren<ItemBuildingStateView>());
            
            foreach (var view in activeBuildingViews)
            {
                // Only views that are active in the hierarchy reach this loop, because
                // GetComponentsInChildren skips inactive ones by default.
                var id = view.GebaeudeInstanceId;
                var hasWrapper = gebaeudeStatesModel.ContainsKey(id);
                if (hasWrapper)
                {
                    AddStateView(view, gebaeudeStatesModel[id]);
                }
            }
        }

        private void AddStateView(BuildingStateView view, ItemGebaeudeStatesModel model)
        {
            if (activeHoverviews.ContainsKey(model.GebaeudeInstanceId))
            {
                // hoverview already exists
                var update = activeHoverviews[model.GebaeudeInstanceId];
                if (update.GebaeudeInstanceId != model.GebaeudeInstanceId)
                {
                    // hoverview contains the state of a different instance, probably the id has been changed by moving the building
                    return;
                }
                // The existing label's icons are recomputed from the new model; no new object is
                // created.
                update.Init(model);
                return;
            }
            
            // StatePrefab needs an ItemBuildingStateHoverView component; without one, view2 is
            // null and the next line throws.
            var view2 = Instantiate(StatePrefab).GetComponent<ItemBuildingStateHoverView>();
            // With worldPositionStays false, the prefab's local layout is kept under PrefabParent.
            view2.transform.SetParent(PrefabParent, false);
            view2.GebaeudeInstanceId = view.GebaeudeInstanceId;
            view2.HoverOver3DElement.BuildingLabelTarget = view.BuildingStateHoverTarget;
            view2.Init(model);
            // The ContainsKey branch above makes a duplicate key impossible here, so Add cannot
            // throw for that reason.
            activeHoverviews.Add(model.GebaeudeInstanceId, view2);
        }
    }
}
