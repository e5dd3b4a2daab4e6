/*
 * Points the tutorial arrow at a building on the club grounds that is not yet renovated. Setup
 * moves the arrow's working transform to the main controller's building-labels panel. Evaluate
 * requires that the step's prerequisite building exists, that a BuildingStateView on this object
 * maps to it, and that the instance is not renovated. With AutoFocus set, a focus event carrying
 * the instance id is raised before the arrow is built, and the built arrow's hover element is
 * given LabelTarget.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	public class GebaeudeRenovierenComponent : PfeilTutorialComponent
	{
		public Transform LabelTarget;
		[Tooltip("As soon this component get's enabled, arrow visible, camera will fly to building")]
		public bool AutoFocus;
		/// <summary>
		/// Instance id resolved from the step's building; kept in a field so the focus event and
		/// the renovation check use the same instance.
		/// </summary>
		private long mappedOnBuildingId;

		public override void SetupComponent()
		{
			var mainController = GetComponentInParent<MainController>();
			if (mainController == null)
			{
				return;
			}
			// Without a MainController above, OwnTransform stays as it was.
			OwnTransform = mainController.BuildingLabelsPanel.transform;
		}
		
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			if (schritt == null)
			{
				ResetComponent();
				return;
			}

			var isMappedToCorrectBuilding = IsMappedToBuilding(schritt.Vorbedingung.GebaeudeUniqueId);

			mappedOnBuildingId = Evmefen.Shared.InversionOfControl.IoC.Get<IGebaeudeRepository>().FindInstanceByUniqueId(schritt.Vorbedingung.GebaeudeUniqueId);
			var gebaeudeInstanceExists = Evmefen.Shared.InversionOfControl.IoC.Get<IGebaeudeRepository>().GetInstanceCount(schritt.Vorbedingung.GebaeudeUniqueId) > 0;

			var gebaeudIstRennoviert = Evmefen.Shared.InversionOfControl.IoC.Get<IGebaeudeRepository>().IsGebaeudeRenoviert(mappedOnBuildingId);

			// All three must hold; an already renovated building resets the arrow, the reverse of
			// GebaeudeTutorialComponent.
			if (gebaeudeInstanceExists && isMappedToCorrectBuilding && !gebaeudIstRennoviert)
			{
				if (AutoFocus)
				{
					var focusAction = new TutorialClientEventPlayload(TutorialEvents.FocusOnComponent, mappedOnBuildingId);
					Evmefen.Shared.InversionOfControl.IoC.Get<IEventSystem>().Notify(focusAction);
				}
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		protected override void BuildComponentInternal(System.Action<GameObject> callback)
		{
			// The caller's callback runs first, then the created object's HoverOver3DElement is
			// assigned LabelTarget as its BuildingLabelTarget.
			base.BuildComponentInternal(componentObject =>
			{
				callback.Invoke(componentObject);
				var hover = componentObject.GetComponent<HoverOver3DElement>();
				hover.BuildingLabelTarget = LabelTarget;
			});
		}

		/// <summary>
		/// True if any BuildingStateView on this same game object maps, through the repository, to
		/// the given unique id, compared case-insensitively; a null or empty id gives false without
		/// a lookup.
		/// </summary>
		private bool IsMappedToBuilding(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return false;
			}
			var buildingViews = GetComponents<BuildingStateView>();

			var gebaeudeRepo = Evmefen.Shared.InversionOfControl.IoC.Get<IGebaeudeRepository>();
			for (var i = 0; i < buildingViews.Length; ++i)
			{
				var buildingView = buildingViews[i];
				var buildingUniqueId = gebaeudeRepo.GetGebaeudeUniqueId(buildingView.GebaeudeInstanceId);
				if (id.Equals(buildingUniqueId, System.StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}
}
