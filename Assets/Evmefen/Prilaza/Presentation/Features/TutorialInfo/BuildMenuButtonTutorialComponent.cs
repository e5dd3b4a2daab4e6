/*
 * Shows the tutorial arrow on the build-menu button while the current step targets this button
 * type, the building selection is closed and the player has no instance of the step's required
 * building yet. Evaluate caches the last step list so that, each time the object is enabled,
 * ReevaluateDelayed can run it again after half a second, once the menu has settled.
 */
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	public class BuildMenuButtonTutorialComponent : PfeilTutorialComponent
	{
		/// <summary>
		/// Last list passed to Evaluate; stays null until the first evaluation, and the delayed
		/// rerun is skipped while it is null.
		/// </summary>
		private List<TutorialSchritt> cacheSchritte;

		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			cacheSchritte = schritte;

			var controller = OwnTransform.GetComponentInParent<BuildMenuController>();
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			if (schritt == null || controller == null)
			{
				ResetComponent();
				return;
			}
			var hasBuilding = Evmefen.Shared.InversionOfControl.IoC.Get<IGebaeudeRepository>().GetInstanceCount(schritt.Vorbedingung.GebaeudeUniqueId) > 0;
			// Either an open selection or at least one existing instance of the required building
			// hides the arrow.
			if (!(controller.BuildingSelect.IsShown || hasBuilding))
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		private void OnEnable()
		{
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(ReevaluateDelayed());
			}
		}

		/// <summary>
		/// Waits one extra frame when nothing is cached yet, then 0.5 s, and re-evaluates only if a
		/// list has arrived by then.
		/// </summary>
		private IEnumerator ReevaluateDelayed()
		{
			if (cacheSchritte == null)
			{
				yield return null;
			}
			yield return new WaitForSeconds(.5f);
			if (cacheSchritte != null)
			{
				Evaluate(cacheSchritte);
			}
		}
	}
}
