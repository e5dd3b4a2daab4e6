/*
 * Shows the tutorial arrow on a loot-box item whenever the current step targets this button type
 * and the object is active in the hierarchy.
 */
using System.Collections.Generic;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	[AddComponentMenu("Prilaza/Tutorial/LootBoxItemComponent")]
	public class LootBoxItemComponent : PfeilTutorialComponent
	{
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			if (schritt == null)
			{
				ResetComponent();
				return;
			}

			// An object that is inactive itself, or sits under an inactive parent, gets the arrow
			// reset instead.
			if (gameObject.activeInHierarchy)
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
