/*
 * Creates and refreshes labels over training buildings. Init goes through the active
 * TrainingBuildingStateView components below BuildingsParent and asks the TrainingStateWrapper for
 * each building's state. A non-null state goes to AddStateView, which keys labels by the model's
 * BuildingId. AddStateView re-initialises an existing TrainingBuildingStateHoverView, or
 * instantiates one from StatePrefab under PrefabParent, anchors it to the building, initialises it
 * and stores it.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
	public class TrainingStateDisplayController : BaseBuildingStateDisplayController
	{
		/// <summary>
		/// Labels keyed by BuildingId; entries are only added, so one label per building is reused
		/// across Init calls.
		/// </summary>
		private readonly Dictionary<long, TrainingBuildingStateHoverView> activeHoverviews = new Dictionary<long, TrainingBuildingStateHoverView>();

		public TrainingStateDisplayController()
		{
			
		}

		public void Init(TrainingStateWrapper trainingStateModel)
		{
			// buildings are active, wrapper was initialized and hover views can be visualized
			var activeBuildingViews = new List<TrainingBuildingStateView>(BuildingsParent.GetComponentsInChildren<TrainingBuildingStateView>());
			
			foreach (var view in activeBuildingViews)
			{
				var id = view.GebaeudeInstanceId;
				// A null result means the building has no training state and gets no label.
				var state = trainingStateModel.GetState(id);
				
				var shouldHaveView = state != null;
				if (shouldHaveView)
				{
					AddStateView(view, state);
				}
			}
		}

		private void AddStateView(BuildingStateView view, TrainingStateModel model)
		{
			if (activeHoverviews.ContainsKey(model.BuildingId))
			{
				// hoverview already exists
				var update = activeHoverviews[model.BuildingId];
				if (update.GebaeudeInstanceId != model.BuildingId)
				{
					// hoverview contains the state of a different instance, probably the id has been changed by moving the building
					return;
				}
				
				// This runs the label's Init again, which both subscribes to updates and redraws
				// its icons.
				update.Init(model);
				return;
			}

			var view2 = Instantiate(StatePrefab).GetComponent<TrainingBuildingStateHoverView>();
			view2.transform.SetParent(PrefabParent, false);
			view2.GebaeudeInstanceId = view.GebaeudeInstanceId;
			view2.HoverOver3DElement.BuildingLabelTarget = view.BuildingStateHoverTarget;
			view2.Init(model);
			// Any BuildingId already present returned above, so Add cannot hit a duplicate key
			// here.
			activeHoverviews.Add(model.BuildingId, view2);
		}
	}
}
