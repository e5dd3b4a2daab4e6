/*
 * Points the tutorial arrow at a squad toggle in the team screen while the toggle is off and
 * neither the player-swap nor the formation-change finish button is visible.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	[AddComponentMenu("Prilaza/Tutorial/MeinKaderComponent")]
	public class MeinKaderComponent : PfeilTutorialComponent
	{
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			var teamController = OwnTransform.GetComponentInParent<MyTeamUiController>();
			var toggle = GetComponent<Toggle>();

			if (schritt == null || toggle == null || teamController == null)
			{
				ResetComponent();
				return;
			}

			// A team controller without a lineup controller also resets the arrow.
			var auffstellungController = teamController.AufstellungController;
			if (auffstellungController == null)
			{
				ResetComponent();
				return;
			}

			var isSelected = toggle.isOn;
			// An active finish button means a change is in progress; with either one active, the
			// arrow is suppressed even when the toggle is off.
			var scheduledForChange = auffstellungController.SpielerWechselnFinishButton.activeInHierarchy;
			scheduledForChange |= auffstellungController.SpielsystemAendernFinishButton.activeInHierarchy;

			if (!isSelected && !scheduledForChange)
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}
	}
}
