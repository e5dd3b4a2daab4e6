/*
 * Points the tutorial arrow at the build-confirm button of the hover build menu. It appears only
 * while the menu is not in move mode and exactly one building preview exists in the scene whose id
 * equals the step's prerequisite building.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	public class ConfirmBuildButton : PfeilTutorialComponent
	{
		public string BuildingUniqueId { get; private set; }

		/// <summary>
		/// Stores the id of the single preview; with zero or several previews the property keeps
		/// its previous value.
		/// </summary>
		public override void SetupComponent()
		{
			var previews = UnityEngine.Object.FindObjectsOfType<BuildingPreviewView>();
			if (previews.Length != 1)
			{
				return;
			}
			BuildingUniqueId = previews[0].UniqueId;
		}

		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var hover = OwnTransform.GetComponentInParent<HoverBuildMenuView>();
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			var mappedBuilding = GetMappedBuilding();
			if (hover != null && !hover.IsMoveMode && schritt != null && schritt.Vorbedingung.GebaeudeUniqueId.Equals(mappedBuilding))
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		/// <summary>
		/// Scans the scene on every call, so the result follows the current preview rather than the
		/// id stored by SetupComponent.
		/// </summary>
		private string GetMappedBuilding()
		{
			var previews = UnityEngine.Object.FindObjectsOfType<BuildingPreviewView>();
			if (previews.Length != 1)
			{
				return string.Empty;
			}
			return previews[0].UniqueId;
		}
	}
}
