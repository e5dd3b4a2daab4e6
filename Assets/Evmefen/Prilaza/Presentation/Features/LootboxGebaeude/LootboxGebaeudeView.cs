/*
 * Runs the screen of a building whose lootbox opens once a series is filled (goals, wins, training
 * or no condition). It sets localized texts, builds one slot view per required series step,
 * animates balls into empty slots, counts down to the next charge and sends button presses out as
 * LootboxEvents. Init has to run first, because it fetches the countdown service, stores the
 * charge count in spawnedItems, caches whether claiming is allowed and finds the claim FSM. The
 * claim FSM is enabled only once repeated StartLootboxClaimableFsmForBall calls bring spawnedItems
 * to exactly zero and the model allowed claiming when Init ran.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Features.TorserieLootbox;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LootboxGebaeude
{
	public class LootboxGebaeudeView : BaseView
	{
		//-----------------------------------------------------------------------------------
		[Space(10), Header("Allgemein"), Space(5)]
		public Text ScreenTitle;
		public Text InfoText;
		public Text InfoTextCoolDown;
		public Text RewardLabel;
		public GameObject AufwertenButton;
		public Text AufwertenButtonText;
		public Text LootboxNames;
		public Text TimerText;

		public Text GebaeudeStufe;
		public LootboxInfoConfig LootboxInfoConfig;
		public Text LootboxTitle;
		public Text LootboxTooltipTitle;
		public GameObject TooltipClip;
		public GameObject Tooltip;

		//-----------------------------------------------------------------------------------
		[Space(10), Header("Series"), Space(5)]
		public Transform SlotParent;
		public GameObject SlotPrefabTorSerie;
		public GameObject SlotPrefabSpielSerie;
		public GameObject SlotPrefabTrainingSerie;
		public List<LooboxGebaeudeSlotView> TorSlots = new List<LooboxGebaeudeSlotView>();

		public Button LootboxButton;

		public GameObject LootboxClaimParticle;
		public GameObject LootboxParent;

		//-----------------------------------------------------------------------------------
		[Space(10), Header("Gratis"), Space(5)]
		public GameObject[] GratisLootboxButtons;

		//-----------------------------------------------------------------------------------
		public Animator AufwertenShine;

		/// <summary>
		/// Set only by the three-argument Init. SerieClaim writes it back, so that Init must have
		/// run before a claim.
		/// </summary>
		Vector3 lootboxInitialScale;

		//⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯⋯

		public void Init(LootboxStateWrapper model, GebaeudeWrapper gebaeudeWrapper)
		{
			SetBodyTexts(model, gebaeudeWrapper);


			LootboxButton.interactable = model.CanClaimLootbox();
			// Number of pending items. Each StartLootboxClaimableFsmForBall call lowers it by one,
			// and the claim FSM may start only when it is exactly zero.
			spawnedItems = model.GetAufladungen();

			TooltipClip.SetActive(false);
			Tooltip.SetActive(false);


			// The existing service is kept on later Init calls, so the same instance that Close
			// and SetRemainingTime stop stays in use.
			countdown = countdown ?? IoC.Get<ICountdownCallback>();
			// Cached here and not refreshed until the next Init, so StartLootboxClaimableFsm
			// decides with the state from the last Init.
			canClaimLootbox = model.CanClaimLootbox();

			// Takes the first PlayMakerFSM whose template is named "LootboxClaimable". When there
			// is none, the field stays null and SetActiveLootboxFsm does nothing.
			lootboxPlayMakerFsm = GetComponents<PlayMakerFSM>().FirstOrDefault(x => x.FsmTemplate.name == "LootboxClaimable");
			if (lootboxPlayMakerFsm != null)
			{
				lootboxPlayMakerFsm.FsmVariables.FindFsmGameObject("Lootbox").Value = LootboxParent;
				lootboxPlayMakerFsm.FsmVariables.FindFsmGameObject("Particle").Value = LootboxClaimParticle;
			}

			// The shine is shown only while the building can be upgraded. OnViewUpdated repeats
			// this check later.
			AufwertenShine.gameObject.SetActive(gebaeudeWrapper.CanAufwerten);
		}

		bool canClaimLootbox;
		public void Init(LootboxStateWrapper model, GebaeudeWrapper gebaeudeWrapper, MoveBallParentView moveBallParentView)
		{
			Init(model, gebaeudeWrapper);

			// Records the lootbox scale as it is before any claim animation, so SerieClaim can
			// reset it.
			lootboxInitialScale = LootboxParent.transform.localScale;

		}

		//-----------------------------------------------------------------------------------

		public void SetTitles(LootboxStateWrapper model, GebaeudeWrapper gebaeudeWrapper)
		{
			SetBodyTexts(model, gebaeudeWrapper);
			this.SetGebaeudeStufe(gebaeudeWrapper);
		}

		public void SetGebaeudeStufe(GebaeudeWrapper gebaeudeWrapper)
		{
			GebaeudeStufe.text = gebaeudeWrapper.CurrentGebaeudeLevel.ToString();
			// The upgrade button is hidden once the building is at its maximum level.
			SetAufwertenButtonState(!gebaeudeWrapper.IsBuildingMaxLevel);
		}

		public void SetBodyTexts(LootboxStateWrapper model, GebaeudeWrapper gebaeudeWrapper)
		{
			ILoca loca = IoC.Get<ILoca>();
			// The count still missing to open the box is substituted into the info text of every
			// listed condition.
			IntLocaVar oeffnungsbedingungMissing = model.GetOeffnungsBedingungMissing().ToIntLocaVar();

			// Each condition selects its own info and reward keys. A value not listed here leaves
			// these five texts unchanged, but the lootbox names below are still set.
			switch (model.LootboxBedingung)
			{
				case LootboxBedingung.Keine:
					ScreenTitle.text = loca.Get(gebaeudeWrapper.Entity.Name);
					InfoText.text = loca.Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_TEXT_", new[] { oeffnungsbedingungMissing });
					InfoTextCoolDown.text = loca.Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_TEXT_");
					RewardLabel.text = loca.Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_BELOHNUNG_");
					AufwertenButtonText.text = loca.Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
					break;

				case LootboxBedingung.Tore:
					ScreenTitle.text = loca.Get(gebaeudeWrapper.Entity.Name);
					InfoText.text = loca.Get("_INTERFACE_CONTENT_TORSERIE_NOCH_TORE_", new[] { oeffnungsbedingungMissing });
					InfoTextCoolDown.text = loca.Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_COOLDOWN_");
					RewardLabel.text = loca.Get("_INTERFACE_CONTENT_TORSERIE_BELOHNUNG_");
					AufwertenButtonText.text = loca.Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
					break;

				case LootboxBedingung.Spiele:
					ScreenTitle.text = loca.Get(gebaeudeWrapper.Entity.Name);
					InfoText.text = loca.Get("_INTERFACE_CONTENT_SIEGESSERIE_NOCH_SIEGE_", new[] { oeffnungsbedingungMissing });
					InfoTextCoolDown.text = loca.Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_COOLDOWN_");
					RewardLabel.text = loca.Get("_INTERFACE_CONTENT_SIEGESSERIE_BELOHNUNG_");
					AufwertenButtonText.text = loca.Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
					break;

				case LootboxBedingung.Training:
					ScreenTitle.text = loca.Get(gebaeudeWrapper.Entity.Name);
					InfoText.text = loca.Get("_INTERFACE_CONTENT_TRAININGSERIE_NOCH_TRAINING_", new[] { oeffnungsbedingungMissing });
					InfoTextCoolDown.text = loca.Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_COOLDOWN_");
					RewardLabel.text = loca.Get("_INTERFACE_CONTENT_TRAININGSERIE_BELOHNUNG_");
					AufwertenButtonText.text = loca.Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
					break;
			}

			LootboxNames.text = loca.Get(model.Lootbox.Name);
			LootboxTitle.text = loca.Get(model.Lootbox.Name);
			LootboxTooltipTitle.text = loca.Get(model.Lootbox.Name);
		}

		/// <summary>
		/// With fewer slots than required, only the missing ones are created: with 2 slots and 5
		/// required, i runs 2 to 4 and makes slots numbered 3 to 5, while the existing slots are
		/// not refreshed. Otherwise every existing slot is re-initialized, and slots beyond the
		/// required count are kept.
		/// </summary>
		public void UpdateOrSetSlotPreFabs(LootboxStateWrapper model)
		{
			if (TorSlots.Count < model.GetOeffnungsBedingungRequired())
			{
				for (int i = TorSlots.Count; i < model.GetOeffnungsBedingungRequired(); i++)
				{
					GameObject torSlotsGameObject;

					switch (model.LootboxBedingung)
					{
						case LootboxBedingung.Tore:
							torSlotsGameObject = Instantiate(SlotPrefabTorSerie);
							break;
						case LootboxBedingung.Spiele:
							torSlotsGameObject = Instantiate(SlotPrefabSpielSerie);
							break;
						case LootboxBedingung.Training:
							torSlotsGameObject = Instantiate(SlotPrefabTrainingSerie);
							break;
						// Any other condition, such as Keine, falls back to the goal-series
						// prefab.
						default:
							torSlotsGameObject = Instantiate(SlotPrefabTorSerie);
							break;
					}

					// worldPositionStays is false, so the prefab keeps its local layout under
					// SlotParent.
					torSlotsGameObject.transform.SetParent(SlotParent, false);
					bool isSlotFilled = model.IsOeffnungSlotFilled(i);
					LooboxGebaeudeSlotView slotView = torSlotsGameObject.GetComponent<LooboxGebaeudeSlotView>();
					// Slot numbers start at 1, and a slot counts as empty when the model reports
					// it unfilled.
					slotView.Init(i + 1, !isSlotFilled, model.LootboxBedingung);
					TorSlots.Add(slotView);
				}
			}
			else
			{
				for (int i = 0; i < TorSlots.Count; i++)
				{
					bool isSlotFilled = model.IsOeffnungSlotFilled(i);
					TorSlots[i].Init(i + 1, !isSlotFilled, model.LootboxBedingung);
				}
			}
		}

		//-----------------------------------------------------------------------------------
		public void ShowTooltip()
		{
			TooltipClip.SetActive(true);
			Tooltip.SetActive(true);
		}

		public void HideTooltip()
		{
			TooltipClip.SetActive(false);
			Tooltip.SetActive(false);
		}

		public void StartLootboxClaimableFsmForBall()
		{
			// Decrements first, so the arrival that brings the count to zero is the one that can
			// start the FSM. For example, with 3 charges the third call does.
			spawnedItems--;
			StartLootboxClaimableFsm();
		}

		int spawnedItems;
		PlayMakerFSM lootboxPlayMakerFsm;
		/// <summary>
		/// Returns when the count is nonzero, including when it has gone negative, or when claiming
		/// was not allowed at Init.
		/// </summary>
		public void StartLootboxClaimableFsm()
		{
			// Equal == 0 => show Lootbox
			if (spawnedItems != 0) return;

			// say if the player can claim the Lootbox
			if (!canClaimLootbox) return;

			SetActiveLootboxFsm(true);
		}

		public void SetTooltip(LootboxStateWrapper lootboxStateWrapper, GebaeudeWrapper gebaeudeWrapper)
		{
			// Only the GenericRarityColorConfig components on the Tooltip object itself are
			// refreshed, not those on its children.
			LootboxInfoConfig.Init(lootboxStateWrapper, gebaeudeWrapper.CurrentGebaeudeLevel);

			foreach (var item in Tooltip.GetComponents<GenericRarityColorConfig>())
			{
				item.UpdateView();
			}
		}

		//-----------------------------------------------------------------------------------

		public void UpdateSlots(LootboxStateWrapper model)
		{
			UpdateOrSetSlotPreFabs(model);
		}

		/// <summary>
		/// Leaves TorSlots empty, so the next UpdateOrSetSlotPreFabs rebuilds every slot from index
		/// 0.
		/// </summary>
		public void DeleteSlots()
		{
			foreach (var i in TorSlots)
			{
				Destroy(i.gameObject);
			}
			TorSlots.Clear();
		}

		//-----------------------------------------------------------------------------------
		public void SerieClaim()
		{
			// The claim FSM is disabled and the lootbox scale restored before the claim event is
			// raised.
			SetActiveLootboxFsm(false);
			LootboxParent.transform.localScale = lootboxInitialScale;
			EventSystem.Notify<LootboxEvents>(LootboxEvents.SerieClaimButtonPressed);
		}
		public void GratisClaim()
		{
			EventSystem.Notify<LootboxEvents>(LootboxEvents.GratisClaimButtonPressed);
		}
		public void Aufwerten()
		{
			EventSystem.Notify<LootboxEvents>(LootboxEvents.AufwertenInteracted);
		}

		//-----------------------------------------------------------------------------------
		public void SetAufwertenButtonState(bool isEnabled)
		{
			AufwertenButton.SetActive(isEnabled);
		}

		public void UpdateFsms(MoveBallParentView itemParentView, int itemsGainedAmount, LootboxBedingung bedingung)
		{
			StartCoroutine(CoroutineUpdateFsms(itemParentView, itemsGainedAmount, bedingung));
		}

		/// <summary>
		/// The ball parent spawns its balls first. Waiting for the end of the frame lets layout
		/// settle before balls are matched to slots.
		/// </summary>
		IEnumerator CoroutineUpdateFsms(MoveBallParentView ballParentView, int itemsGainedAmount, LootboxBedingung bedingung)
		{
			ballParentView.Init(itemsGainedAmount, bedingung);
			yield return new WaitForEndOfFrame();

			// Gained items fill slots starting at the first empty one. For example, with 5 slots,
			// first empty index 3 and 4 items, slots 3 and 4 are set up and the loop stops at
			// index 5. With no empty slot, FindIndex gives -1 and the loop ends at once.
			int firstEmptyTorSlotIndex = TorSlots.FindIndex(m => m.IsEmpty);
			for (int i = 0; i < itemsGainedAmount; i++)
			{
				int slotIndex = firstEmptyTorSlotIndex + i;

				if (slotIndex < 0 || slotIndex >= TorSlots.Count) yield break;

				// The slot's glow is delayed by the ball start delay plus the glow-burst delay.
				LooboxGebaeudeSlotView slotView = TorSlots[slotIndex];

				// setup the ball
				ballParentView.UpdateFsm(i, slotView);

				// setup the slot
				slotView.SetupFsm(ballParentView.StartDelay + ballParentView.GlowBurstDelay);
			}
		}

		//-----------------------------------------------------------------------------------
		// Remaining Time //
		public void SetRemainingTime(LootboxStateWrapper model)
		{
			// Shows the time at once rather than after the first one-second tick.
			SetTime(model);

			// Any running countdown is stopped before a new repeating one starts, so repeated
			// calls do not stack callbacks.
			countdown.StopRepeat();
			countdown.Cancel();
			countdown.StartAndRepeat(1f, (timeSpan) =>
			{
				SetTime(model);
			});

			// Each call also asks the tutorial to re-evaluate.
			IoC.Get<global::Evmefen.Framework.Platform.EventSystem.IEventSystem>().Notify(new Evmefen.Prilaza.Domain.Repositories.TutorialClientEventPlayload(TutorialEvents.EvaluateTutorial));
		}

		public override void Close()
		{
			// Stops the countdown so its callbacks do not update a closed view.
			countdown.StopRepeat();
			countdown.Cancel();
			base.Close();
		}

		public void SetTimerOver(LootboxStateWrapper model)
		{
			countdown.StopRepeat();
			countdown.Cancel();

			// Every listed condition shows the same ready text. Other values leave the timer text
			// unchanged.
			switch (model.LootboxBedingung)
			{
				case LootboxBedingung.Keine:
					TimerText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_BEREIT_");
					break;
				case LootboxBedingung.Tore:
					TimerText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_BEREIT_");
					break;
				case LootboxBedingung.Spiele:
					TimerText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_BEREIT_");
					break;
				case LootboxBedingung.Training:
					TimerText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_BEREIT_");
					break;
				default:
					break;
			}
		}

		public void GratisSlotAufladungCheck(int currentLootboxCharges, int maxLootboxCharges)
		{
			for (int i = 0; i < maxLootboxCharges; i++)
			{
				// Shows the first currentLootboxCharges buttons. For example, with 2 of 3 charges,
				// buttons 0 and 1 are on and button 2 is off. maxLootboxCharges must not exceed
				// the length of GratisLootboxButtons.
				GratisLootboxButtons[i].SetActive(i < currentLootboxCharges && currentLootboxCharges > 0);
			}
		}


		/// <summary>
		/// The normal and cooldown info texts are toggled as a pair, so exactly one of them is
		/// visible.
		/// </summary>
		public void SetInfoTextToCoolDown()
		{
			InfoText.gameObject.SetActive(false);
			InfoTextCoolDown.gameObject.SetActive(true);
		}

		public void SetInfoTextToNormal()
		{
			InfoText.gameObject.SetActive(true);
			InfoTextCoolDown.gameObject.SetActive(false);
		}

		public void OnViewUpdated(GebaeudeWrapper gebaeudeWrapper)
		{
			AufwertenShine.gameObject.SetActive(gebaeudeWrapper.CanAufwerten);
		}

		//-----------------------------------------------------------------------------------
		void SetActiveLootboxFsm(bool active)
		{
			if (lootboxPlayMakerFsm != null)
			{
				lootboxPlayMakerFsm.enabled = active;
			}
		}
		ICountdownCallback countdown;
		void SetTime(LootboxStateWrapper model)
		{
			// Returns without touching the countdown when there is no timer text.
			if (TimerText == null) return;

			var remainingSeconds = model.GetTimeToNextAufladung().TotalSeconds;
			// When the charge time has run out, the countdown stops and UpdateView is raised so
			// the screen can reload its state.
			if (remainingSeconds <= 0)
			{
				countdown.StopRepeat();
				countdown.Cancel();
				EventSystem.Notify(LootboxEvents.UpdateView);
			}
			// Negative remaining time is shown as zero.
			TimerText.text = (remainingSeconds > 0 ? remainingSeconds : 0d).ToTimeLocaVar().GetValue();
		}
	}
}
