/*
 * Shows a swipe-gesture hint on a build-menu entry when the current step targets this button type,
 * the entry's lock object is inactive and the entry's building equals the step's prerequisite
 * building.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	public class BuildMenuEntryComponent : SwipeGestureTutorialComponent
	{
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var entry = OwnTransform.GetComponent<BuildMenuEntryView>();
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			if (schritt == null || entry == null)
			{
				ResetComponent();
				return;
			}
			var mappedBuilding = GetMappedBuilding();
			// The comparison ignores case, so ids that differ only in letter case still count as
			// the same building.
			var matchesBuilding = schritt.Vorbedingung.GebaeudeUniqueId.Equals(mappedBuilding, System.StringComparison.OrdinalIgnoreCase);
			if (!entry.Lock.activeSelf && matchesBuilding)
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		private string GetMappedBuilding()
		{
			var entry = OwnTransform.GetComponent<BuildMenuEntryView>();
			if (entry == null)
			{
				return string.Empty;
			}
			return entry.BuildingUniqueId;
		}
	}
}
