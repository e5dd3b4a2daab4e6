/*
 * Manages hover labels over lootbox buildings. Init walks the active LootboxBuildingStateView
 * components under BuildingsParent and checks each view's GebaeudeInstanceId against the given
 * dictionary of LootboxGebaeudeStatesModel. Every hit is handed to AddStateView. AddStateView
 * either refreshes the LootboxBuildingStateHoverView already stored for that instance id, or
 * instantiates a new one from StatePrefab, parents it to PrefabParent, links it to the building's
 * hover target, initialises it and stores it. A building with no model in the dictionary is
 * ignored, and any label it already has stays untouched.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Features;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class LootboxBuildingStateDisplayController : BaseBuildingStateDisplayController
    {
        /// <summary>
        /// Maps building instance id to its label; the controller only adds entries, so later Init
        /// calls update rather than rebuild.
        /// </summary>
        private readonly Dictionary<long, LootboxBuildingStateHoverView> activeHoverviews = new Dictionary<long, LootboxBuildingStateHoverView>();
        
        public LootboxBuildingStateDisplayController()
        {
            
        }

        public void Init(Dictionary<long, LootboxGebaeudeStatesModel> gebaeudeStatesModel)
        {
            // buildings are active, wrapper was initialized and hover views can be visualized
            var activeBuildingViews = new List<LootboxBuildingStateView>(BuildingsParent.GetComponentsInChildren<LootboxBuildingStateView>());
            
            foreach (var view in activeBuildingViews)
            {
                var id = view.GebaeudeInstanceId;
                var hasWrapper = gebaeudeStatesModel.ContainsKey(id);
                if (hasWrapper)
                {
                    AddStateView(view, gebaeudeStatesModel[id]);
                }
            }
        }

        private void AddStateView(BuildingStateView view, LootboxGebaeudeStatesModel wrapper)
        {
            if (activeHoverviews.ContainsKey(wrapper.GebaeudeInstanceId))
            {
                // hoverview already exists
                var update = activeHoverviews[wrapper.GebaeudeInstanceId];
                // The label's own id was copied from the building view when it was created, so it
                // can differ from the key used for lookup.
                if (update.GebaeudeInstanceId != wrapper.GebaeudeInstanceId)
                {
                    // hoverview contains the state of a different instance, probably the id has been changed by moving the building
                    return;
                }
                // Re-initialising recomputes icons from the new model on the same label object.
                update.Init(wrapper);
                return;
            }
            
            // A missing LootboxBuildingStateHoverView on the prefab makes view2 null, and the next
            // line then throws.
            var view2 = Instantiate(StatePrefab).GetComponent<LootboxBuildingStateHoverView>();
            view2.transform.SetParent(PrefabParent, false);
            view2.GebaeudeInstanceId = view.GebaeudeInstanceId;
            view2.HoverOver3DElement.BuildingLabelTarget = view.BuildingStateHoverTarget;
            view2.Init(wrapper);
            // Any key already present left through the early return above, so this Add never meets
            // a duplicate.
            activeHoverviews.Add(wrapper.GebaeudeInstanceId, view2);
        }
    }
}
