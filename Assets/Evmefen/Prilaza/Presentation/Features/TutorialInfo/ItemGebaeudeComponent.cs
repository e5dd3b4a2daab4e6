/*
 * Points the tutorial arrow at a training card inside an item-building level view when the
 * item-building screen is open, the card's item is ready to unlock and the level view's level
 * value is 1.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation.Features.ItemGebaeude;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	[AddComponentMenu("Prilaza/Tutorial/ItemGebaeudeComponent")]
	public class ItemGebaeudeComponent : PfeilTutorialComponent
	{
		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			var card = OwnTransform.GetComponent<TrainingsCardView>();
			var trainigsgebaeudeStufe = OwnTransform.GetComponentInParent<ItemGebaeudeStufeView>();
			
			
			if (schritt == null || card == null || trainigsgebaeudeStufe == null)
			{
				ResetComponent();
				return;
			}
			// Each &= narrows the flag, so one failing check hides the arrow; for example, an open
			// screen with a card ready to unlock at level 2 gives false.
			var hasItemGebaeudeOpen = HasItemGebaeudeOpen();
			hasItemGebaeudeOpen &= card.ItemUnlockState == ItemFreischaltungState.ReadyToUnlock;
			hasItemGebaeudeOpen &= trainigsgebaeudeStufe.StufeValue == 1;
			if (hasItemGebaeudeOpen)
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		/// <summary>
		/// Asks the screen provider for the item-building screen; a result with a value counts as
		/// open.
		/// </summary>
		private bool HasItemGebaeudeOpen()
		{
			var result = IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.ItemGebaeude);
			return result.HasValue;
		}
	}
}
