/*
 * Points the tutorial arrow at a locked build-menu entry. The arrow appears only while the entry's
 * lock is active, the building selection is shown and the entry's building equals the step's
 * prerequisite building; otherwise it is reset.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	public class BuildMenuLockComponent : PfeilTutorialComponent
	{
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var entry = OwnTransform.GetComponentInParent<BuildMenuEntryView>();
			var controller = OwnTransform.GetComponentInParent<BuildMenuController>();
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			if (entry == null || schritt == null || controller == null)
			{
				ResetComponent();
				return;
			}
			var mappedBuilding = GetMappedBuilding();
			// Unlike the entry component, this id comparison is case-sensitive.
			if (entry.Lock.activeSelf && controller.BuildingSelect.IsShown && schritt.Vorbedingung.GebaeudeUniqueId.Equals(mappedBuilding))
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		/// <summary>
		/// Looks the entry up again from the parent chain; if none is found it logs an error and
		/// returns an empty id.
		/// </summary>
		private string GetMappedBuilding()
		{
			var entry = OwnTransform.GetComponentInParent<BuildMenuEntryView>();
			if (entry == null)
			{
				Debug.LogError("->BuildMenuButtonTutorialComponent Setup aborted");
				return string.Empty;
			}
			return entry.BuildingUniqueId;
		}
	}
}
