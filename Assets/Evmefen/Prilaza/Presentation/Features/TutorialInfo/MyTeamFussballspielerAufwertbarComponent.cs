/*
 * Points the tutorial arrow at the first player card in the team screen that can be upgraded. A
 * static flag shared by all instances is cleared by SetupComponent and then claimed by the first
 * instance whose card qualifies. That instance also sets IsFirstAufwertbar, which the context
 * component below it reads. Once the arrow object is built, the list scrolls to the bottom when
 * the card's training-status element lies below world y zero.
 */
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
	[AddComponentMenu("Prilaza/Tutorial/MyTeamFussballspielerAufwertbarComponent")]
	public class MyTeamFussballspielerAufwertbarComponent : PfeilTutorialComponent
	{		
		/// <summary>
		/// Shared across every instance; after the first claim it stays true until SetupComponent
		/// runs again, so later qualifying cards reset their arrow.
		/// </summary>
		public static bool IsInstanceVisible { get; set; }
		/// <summary>
		/// Set true once this instance claims the arrow; nothing here sets it back to false.
		/// </summary>
		public bool IsFirstAufwertbar { get; set; }
		
		public override void SetupComponent()
		{
			IsInstanceVisible = false;
		}

		public override void Evaluate(List<TutorialSchritt> schritte)
		{
			var schritt = schritte.Find(m => m.FocusOnUiElement == ButtonType);
			var card = OwnTransform.GetComponentInChildren<FussballspielerCardView>();
			var musterspielerContextNotification = OwnTransform.GetComponentInChildren<FussballspielerAufstiegAnimationConfig  >();
			var teamController = OwnTransform.GetComponentInParent<MyTeamUiController>();

			// The step, card, team controller, animation config and its player must all be
			// present, otherwise the arrow is reset.
			if (schritt == null || card == null || teamController == null || musterspielerContextNotification == null || musterspielerContextNotification.Fussballspieler == null)
			{
				ResetComponent();
				return;
			}

			var evaluated = card.FussballspielerCandidate.CanAufwerten && !IsInstanceVisible;
			if (evaluated)
			{
				IsInstanceVisible = true;
				IsFirstAufwertbar = true;
			}
			if (evaluated)
			{
				BuildComponent(schritt);
			}
			else
			{
				ResetComponent();
			}
		}

		protected override void BuildComponentInternal(System.Action<GameObject> callback)
		{
			// After the caller's callback, looks up the training-status element under the card to
			// decide whether to scroll.
			base.BuildComponentInternal(go =>
			{
				callback.Invoke(go);
				var trainingStatusConfig = OwnTransform.GetComponentInChildren<FussballspielerTrainingStatusConfig>();
				if (NeedScroll(trainingStatusConfig))
				{
					ScrollToPlayer(trainingStatusConfig);
				}
			});
		}

		/// <summary>
		/// Scrolling is needed when the element's world y position is below zero.
		/// </summary>
		private bool NeedScroll(FussballspielerTrainingStatusConfig training)
		{
			return training.transform.position.y < 0;
		}

		private void ScrollToPlayer(FussballspielerTrainingStatusConfig training)
		{
			var scrollRect = training.transform.GetComponentInParent<ScrollRect>();
			var start = scrollRect.verticalNormalizedPosition;
			StartCoroutine(ScrollTo(scrollRect, start, 0));
		}

		/// <summary>
		/// Waits 0.3 s, then for about 2 s of frame time moves the position toward end by the
		/// fraction t*0.3 of the remaining distance each frame. For example, from 1.0 when t has
		/// reached 0.5, the step gives 1.0 - 0.15 = 0.85. The fraction stays below 0.6 while the
		/// loop runs.
		/// </summary>
		private IEnumerator ScrollTo(ScrollRect rect, float start, float end)
		{
			var t = 0f;
			var current = start;
			yield return new WaitForSeconds(.3f);
			while (t < 2f)
			{
				t += Time.deltaTime;
				yield return new WaitForEndOfFrame();
				current = Mathf.Lerp(current, end, t * .3f);
				rect.verticalNormalizedPosition = current;
			}
		}
	}
}
