/*
 * Shows the tutorial arrow on the team button whenever the current step targets this button type.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	[AddComponentMenu("Prilaza/Tutorial/MyTeamButtonComponent")]
	public class MyTeamButtonComponent : PfeilTutorialComponent
	{
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			// A missing step is the only condition that resets the arrow here.
			if (schritt == null) 
			{
				ResetComponent();
				return;
			}
			var focusOnButton = true;
			if (focusOnButton)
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
