/*
 * Creates one BaustelleBuildingStateHoverView for each Baustelle building view that has a matching
 * entry in the state dictionary, and links view and hover view both ways.
 */
#region

using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using Evmefen.Shared.Enums;
using System.Linq;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BaustellenStateDisplayController : BaseBuildingStateDisplayController
    {
        /// <summary>
        /// IDs that already have a hover view; repeated Init calls skip them, so each ID gets at
        /// most one.
        /// </summary>
        private readonly List<long> activeHoverviews = new List<long>();
        public void Init(Dictionary<long, GebaeudeWrapper> currentBaustellenStates)
        {
            var baustelleViews = new List<BaustellenBuildingStateView>(BuildingsParent.GetComponentsInChildren<BaustellenBuildingStateView>());
            foreach (var view in baustelleViews)
            {
                var id = view.GebaeudeInstanceId;
                if (currentBaustellenStates.ContainsKey(id))
                {
                    AddStateView(id, view, currentBaustellenStates[id]);
                }
            }
        }

        private void AddStateView(long id, BuildingStateView view, GebaeudeWrapper state)
        {
            if (activeHoverviews.Contains(id))
            {
                return;
            }
            var hoverview = Instantiate(StatePrefab).GetComponent<BaustelleBuildingStateHoverView>();
            // Passing false keeps the prefab's local layout instead of its world position.
            hoverview.transform.SetParent(PrefabParent, false);
            // The ID must be set before Init, because the hover view filters every update by it.
            hoverview.GebaeudeInstanceId = view.GebaeudeInstanceId;
            hoverview.HoverOver3DElement.BuildingLabelTarget = view.BuildingStateHoverTarget;
            hoverview.Init(state);
            view.HoverView = hoverview;

            activeHoverviews.Add(id);
        }
    }
}
