/*
 * Shows one lineup slot on a team screen as a card with a name, a strength and a highlight, filled
 * in by sibling components that implement config interfaces. Init sets up either an empty slot or
 * a player's slot and wires the card's button to post an event through the IoC event system.
 * UpdateStaerke and UpdateStatus refresh those components later. Init also records the graphic
 * colors once so the card can switch between its normal and dimmed looks.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
	public class MinimalFussballspielerCardView : MonoBehaviour
	{
		public Text Staerke;
		public Text Name;
		public Image SelectionHighlight;

		private Dictionary<MaskableGraphic, Color> originalColors;
		private Dictionary<MaskableGraphic, Color> disabledColors;

		private Button button;
		private FussballspielerCandidate fussballspieler;

		public void Init(MyTeamUiSpielerstaerkeData data, Fussballspielerposition position)
		{
			button = GetComponent<Button>();
			// Clearing listeners lets Init run again on a reused card without stacking click
			// handlers.
			button.onClick.RemoveAllListeners();
			// Both are hidden here and shown again only for occupied slots.
			Staerke.gameObject.SetActive(false);
			Name.gameObject.SetActive(false);

			if (data == null)
			{
				InitEmptyPosition(position);
			}
			else
			{
				InitPositionWithFussballspieler(data, position);
			}

			foreach (var component in GetComponents<IFussballspielerCandidateConfig>())
			{
				component.Init(data == null ? null : data.CurrentCandidate);
			}

			var foundGraphics = GetComponentsInChildren<MaskableGraphic>();

			// Colors are captured only on the first Init. SetDisabledColor and SetEnabledColor
			// need Init to have run, and they always restore those first colors.
			if(originalColors == null)
			{
				originalColors = foundGraphics.ToDictionary(x => x, x => x.color);
			}
			if(disabledColors == null)
			{
				// Dimmed colors come from each color divided by 2, passed through SetRgb.
				disabledColors = foundGraphics.ToDictionary(x => x, x => x.color.SetRgb(x.color / 2));
			}
		}

		public void UpdateStaerke(MyTeamUiSpielerstaerkeData staerkeData)
		{
			foreach (IFussballspielerBuffedStaerkeConfig config in GetComponents<IFussballspielerBuffedStaerkeConfig>())
			{
				config.Init(staerkeData);
			}
		}

		public void UpdateStatus(FussballspielerCandidate fussballspieler)
		{
			// A null candidate leaves the card as it was.
			if (fussballspieler == null)
			{
				return;
			}

			foreach (var component in GetComponents<IFussballspielerCandidateConfig>())
			{
				component.Init(fussballspieler);
			}
		}

		public void HideHighlight()
		{
			SelectionHighlight.gameObject.SetActive(false);
		}

		public void ShowHighlight()
		{
			SelectionHighlight.gameObject.SetActive(true);
		}

		public void SetDisabledColor()
		{
			disabledColors.ForEach(x => x.Key.color = x.Value);
		}

		public void SetEnabledColor()
		{
			originalColors.ForEach(x => x.Key.color = x.Value);
		}

		private void InitEmptyPosition(Fussballspielerposition position)
		{
			foreach (var component in GetComponents<IFussballspielerpositionConfig>())
			{
				component.Init(position);
			}

			// A click on an empty slot posts a change request carrying no player and the slot's
			// position.
			button.onClick.AddListener(
				() =>
				{
					var payload = new MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents.SpielerWechselnSelected, null, position);
					IoC.Get<IEventSystem>().Notify(payload);
				});
		}

		private void InitPositionWithFussballspieler(MyTeamUiSpielerstaerkeData data, Fussballspielerposition position)
		{
			fussballspieler = data.CurrentCandidate;
			Staerke.gameObject.SetActive(true);
			Name.gameObject.SetActive(true);
			Name.text = fussballspieler.Entity.Nachname;
			UpdateStaerke(data);
			foreach (IFussballspielerpositionConfig config in GetComponents<IFussballspielerpositionConfig>())
			{
				// Occupied slots are configured by the player's own position, empty ones by the
				// slot's position.
				config.Init(fussballspieler.Entity.Position);
			}

			button.onClick.AddListener(
				() =>
				{
					// Reads the fussballspieler field at click time; cards of enemy players ignore
					// clicks.
					if (fussballspieler.IsEnemy)
					{
						return;
					}

					var eventPayload = new SelectionFussballspielerEventPayload();
					eventPayload.Fussballspieler = fussballspieler;
					eventPayload.Fussballspielerposition = position;

					IoC.Get<IEventSystem>().Notify(eventPayload);
				});
		}
	}
}
