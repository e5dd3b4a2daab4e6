/*
 * Places and refreshes floating state labels over feature buildings. Init takes every active
 * FeatureBuildingStateView under BuildingsParent. For each one whose GebaeudeInstanceId has an
 * entry in the given dictionary, it passes the view and that state model to AddStateView.
 * AddStateView keeps at most one hover view per instance id in activeHoverviews. If one already
 * exists it is re-initialised; otherwise a new one is made from StatePrefab under PrefabParent,
 * anchored to the building and stored. Buildings with no dictionary entry get no label, and labels
 * already made for them are left as they are.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Features;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class FeatureBuildingStateDisplayController : BaseBuildingStateDisplayController
    {
        
        /// <summary>
        /// Hover views keyed by building instance id; this class only adds to it, so a view made
        /// once is reused by every later Init call.
        /// </summary>
        private readonly Dictionary<long, FeatureStateHoverView> activeHoverviews = new Dictionary<long, FeatureStateHoverView>();
        
        public FeatureBuildingStateDisplayController()
        {
            
        }

        public void Init(Dictionary<long, GeneralGebaeudeStatesModel> gebaeudeStates)
        {
            // GetComponentsInChildren without includeInactive returns only active objects, so
            // deactivated buildings get no label in this pass.
            var activeBuildingViews = new List<FeatureBuildingStateView>(BuildingsParent.GetComponentsInChildren<FeatureBuildingStateView>());
            
            foreach (var view in activeBuildingViews)
            {
                var id = view.GebaeudeInstanceId;
                var hasWrapper = gebaeudeStates.ContainsKey(id);
                if (hasWrapper)
                {
                    AddStateView(view, gebaeudeStates[id]);
                }
            }
        }

        private void AddStateView(BuildingStateView view, GeneralGebaeudeStatesModel wrapper)
        {
            if (activeHoverviews.ContainsKey(wrapper.GebaeudeInstanceId))
            {
                // hoverview already exists
                var update = activeHoverviews[wrapper.GebaeudeInstanceId];
                if (update.GebaeudeInstanceId != wrapper.GebaeudeInstanceId)
                {
                    // hoverview contains the state of a different instance, probably the id has been changed by moving the building
                    return;
                }
                // Calling Init again with fresh states refreshes the icons of existing labels here
                // rather than creating duplicates.
                update.Init(wrapper);
                return;
            }
            
            // The prefab must carry a FeatureStateHoverView; otherwise GetComponent returns null
            // and the following lines throw.
            var view2 = Instantiate(StatePrefab).GetComponent<FeatureStateHoverView>();
            // Passing false keeps the prefab's local position and scale relative to PrefabParent
            // instead of preserving its world placement.
            view2.transform.SetParent(PrefabParent, false);
            view2.GebaeudeInstanceId = view.GebaeudeInstanceId;
            // Ties the label to the building's anchor point so it follows that building on screen.
            view2.HoverOver3DElement.BuildingLabelTarget = view.BuildingStateHoverTarget;
            view2.Init(wrapper);
            // Add throws on a duplicate key, but any id already present returned earlier through
            // the ContainsKey branch.
            activeHoverviews.Add(wrapper.GebaeudeInstanceId, view2);
        }
    }
}
