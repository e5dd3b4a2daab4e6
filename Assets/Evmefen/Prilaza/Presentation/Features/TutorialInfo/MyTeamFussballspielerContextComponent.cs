/*
 * Shows the tutorial arrow on a player card's context element when the parent
 * MyTeamFussballspielerSlotComponent reports IsFirstSlotSpieler. The step list is cached on every
 * Evaluate so OnEnable and failed lookups can rerun it after a delay. While the step, the helper
 * or the team controller is missing and the object is active, each evaluation schedules another,
 * retrying about every half second.
 */
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	[AddComponentMenu("Prilaza/Tutorial/MyTeamFussballspielerContextComponent")]
	public class MyTeamFussballspielerContextComponent : PfeilTutorialComponent
	{
		private List<TutorialSchritt> cacheSchritte;

		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			// Cached before the null check; a null list is stored as well and makes the next rerun
			// return immediately.
			cacheSchritte = schritte;
			if (schritte == null)
			{
				return;
			}
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			var helper = GetComponentInParent<MyTeamFussballspielerSlotComponent>();
			var teamController = OwnTransform.GetComponentInParent<MyTeamUiController>();

			if (schritt == null || helper == null || teamController == null)
			{
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(ReevaluateDelayed());
				}
				ResetComponent();
				return;
			}
			// The object's own active flag must be set, independent of its parents.
			var evaluated = gameObject.activeSelf && helper.IsFirstSlotSpieler;
			if (evaluated)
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
		/// Waits one extra frame when nothing is cached, then 0.5 s, and evaluates the list cached
		/// at that moment, even if it is null.
		/// </summary>
		private IEnumerator ReevaluateDelayed()
		{
			if (cacheSchritte == null)
			{
				yield return null;
			}
			yield return new WaitForSeconds(.5f);
			Evaluate(cacheSchritte);
		}
	}
}
