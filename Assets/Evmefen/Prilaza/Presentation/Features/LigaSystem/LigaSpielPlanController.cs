/*
 * Builds a Spieltag schedule for a LigaWrapper: Init creates one selection entry per configured
 * Spieltag, then shows the current Spieltag by recreating its detail entries. A shared countdown
 * callback is restarted with a 1f interval for each shown day and is cancelled by Exit and
 * UpdateView. On each tick it refreshes the entries and the status and time labels. FocusOnEntry
 * only records the scroll position, and Start applies it to the ScrollRect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public class LigaSpielPlanController : MonoBehaviour
	{
		public LigaSpielPlanView View;
		public Transform SpieltagSelectionContent;
		public GameObject SpieltagSelectionPrefab;
		public ScrollRect SpieltagSelectionRect;
		public Transform SpieltagDetailsContent;
		public GameObject SpieltagDetailsPrefab;
		public Text CurrentSpielTagLabel;
		public Text StatusLabel;
		public Text RemainingTimeLabel;
		public GameObject NextSpieltagButton;
		public GameObject PrevSpieltagButton;
		private LigaWrapper model;
		private List<SpielPlanEntryView> detailEntries;
		private List<SpieltagSelectionEntryView> selectionEntries;

		private ICountdownCallback countdownCallback;
		/// <summary>
		/// One hour in seconds; at or below this much remaining game time the time label turns red.
		/// </summary>
		private const int TimeUntilRedText = 3600 * 1;

		private int currentSpieltag;
		private float selectionScrollValue;

		/// <summary>
		/// Order matters: the lists must exist before ResetSelection clears them, and
		/// countdownCallback must be fetched before ShowSpieltag cancels and restarts it.
		/// </summary>
		public void Init(LigaWrapper model)
		{
			this.model = model;
			detailEntries = new List<SpielPlanEntryView>();
			selectionEntries = new List<SpieltagSelectionEntryView>();

			countdownCallback = IoC.Get<ICountdownCallback>();
			ResetSelection();
			InitSpieltagSelection();

			// Setting -1 ensures ShowSpieltag never hits its early return on the first call.
			currentSpieltag = -1;
			ShowSpieltag(model.GetCurrentSpieltag());
		}

		public void Exit()
		{
			if (countdownCallback != null)
				countdownCallback.Cancel();
		}

		/// <summary>
		/// Stops the countdown and destroys the old detail entries, then reruns Init, which also
		/// rebuilds the selection strip.
		/// </summary>
		public void UpdateView(LigaWrapper ligaWrapper)
		{
			countdownCallback.Cancel();

			for (int i = 0; i < detailEntries.Count; ++i)
				Destroy(detailEntries[i].gameObject);
			detailEntries.Clear();

			Init(ligaWrapper);
		}

		public void ShowSpieltag(int spieltag)
		{
			// Clamps into 0..AnzahlSpieltage-1; with 34 days a request for 34 becomes 33 and -1
			// becomes 0.
			spieltag = Mathf.Max(spieltag, 0);
			spieltag = Mathf.Min(spieltag, model.Konfiguration.AnzahlSpieltage - 1);

			if (currentSpieltag == spieltag)
				return;

			currentSpieltag = spieltag;
			CurrentSpielTagLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_UI_LIGA_SPIELTAG_", (spieltag + 1).ToIntLocaVar());

			ResetDetails();

			var gruppe = model.Entity.Spieltage.FirstOrDefault(x => x.Tag == spieltag);

			foreach (var spiel in gruppe.Spiele)
			{
				var entry = AddSpieltagDetailsEntry(model, spiel, spieltag);
				detailEntries.Add(entry);
			}

			// Resets to black because UpdateEntries only ever switches the colour to red.
			RemainingTimeLabel.color = Color.black;
			countdownCallback.Cancel();
			countdownCallback.StartAndRepeat(1f, UpdateEntries);

			UpdateSelection(spieltag);
			// A direct call with a zero TimeSpan, which UpdateEntries ignores, fills the labels
			// within this call.
			UpdateEntries(TimeSpan.Zero);
		}

		public void ShowPrevSpieltagGruppe()
		{
			ShowSpieltag(currentSpieltag - 1);
		}

		public void ShowNextSpieltagGruppe()
		{
			ShowSpieltag(currentSpieltag + 1);
		}

		private void Start()
		{
			SpieltagSelectionRect.horizontalNormalizedPosition = selectionScrollValue;
		}

		/// <summary>
		/// The next button shows only below the last day and the prev button only above day 0.
		/// </summary>
		private void UpdateSelection(int spieltag)
		{
			NextSpieltagButton.SetActive(spieltag < model.Konfiguration.AnzahlSpieltage - 1);
			PrevSpieltagButton.SetActive(spieltag > 0);

			SpieltagSelectionEntryView currentSelectEntry = null;
			foreach (var entry in selectionEntries)
			{
				entry.UpdateState(spieltag);

				if (entry.IsCurrentSpielTag(spieltag))
					currentSelectEntry = entry;
			}

			if (currentSelectEntry != null)
				FocusOnEntry(currentSelectEntry);
		}

		private void FocusOnEntry(SpieltagSelectionEntryView focusOnEntry)
		{
			// Sibling index over entry count; index 5 of 34 gives about 0.147, and the last entry
			// gives (n-1)/n, never 1.
			float v = (float)focusOnEntry.transform.GetSiblingIndex() / selectionEntries.Count;
			v = Mathf.Clamp01(v);

			selectionScrollValue = v;
		}

		private void InitSpieltagSelection()
		{
			for (int i = 0; i < model.Konfiguration.AnzahlSpieltage; i++)
			{
				var selectionEntry = AddSpieltagSelectionEntry(i);
				selectionEntries.Add(selectionEntry);
			}
		}

		private void ResetDetails()
		{
			detailEntries.Clear();
			// Destroy takes effect at the end of the frame, so childCount stays stable while this
			// loop runs.
			for (int i = 0; i < SpieltagDetailsContent.childCount; i++)
				Destroy(SpieltagDetailsContent.GetChild(i).gameObject);
		}

		private void ResetSelection()
		{
			selectionEntries.Clear();
			for (int i = 0; i < SpieltagSelectionContent.childCount; i++)
				Destroy(SpieltagSelectionContent.GetChild(i).gameObject);
		}

		private void UpdateEntries(TimeSpan obj)
		{
			foreach (var entry in detailEntries)
				entry.UpdateEntry();

			// If the day is neither over, in preparation nor available, both labels keep their
			// previous text.
			if (!model.IsSpielOver(currentSpieltag))
			{
				if (model.IsSpielInVorbereitung(currentSpieltag))
				{
					StatusLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_UI_LIGA_SPIELTAG_STARTET_IN_");
					RemainingTimeLabel.text = model.GetRemainingTimeForVorbereitung(currentSpieltag).TotalSeconds.ToTimeLocaVar().GetValue();
				}
				else if (model.IsSpielVerfuegbar(currentSpieltag))
				{
					StatusLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_UI_LIGA_SPIELTAG_ENDET_IN_");
					double remainingSeconds = model.GetRemainingSpielTime(currentSpieltag).TotalSeconds;

					// For example, 3599 seconds left turns the label red, and it stays red until
					// ShowSpieltag resets it.
					if (remainingSeconds <= TimeUntilRedText)
						RemainingTimeLabel.color = Color.red;

					RemainingTimeLabel.text = remainingSeconds.ToTimeLocaVar().GetValue();
				}
			}
			else
			{
				StatusLabel.text = string.Empty;
				RemainingTimeLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_UI_LIGA_SPIELTAG_BEENDET_");
			}
		}

		private SpieltagSelectionEntryView AddSpieltagSelectionEntry(int tag)
		{
			// Returns null when no prefab is assigned, and the caller adds that null to its list.
			if (SpieltagSelectionPrefab != null)
			{
				var newEntry = Instantiate(SpieltagSelectionPrefab, SpieltagSelectionContent);
				var entryView = newEntry.GetComponent<SpieltagSelectionEntryView>();
				entryView.Init(tag);

				return entryView;
			}

			return null;
		}

		private SpielPlanEntryView AddSpieltagDetailsEntry(LigaWrapper model, Shared.Entities.Ligasystem.LigaSpiel spiel, int tag)
		{
			if (SpieltagDetailsPrefab != null)
			{
				var newEntry = Instantiate(SpieltagDetailsPrefab, SpieltagDetailsContent, false);

				var entryView = newEntry.GetComponent<SpielPlanEntryView>();
				// The count before adding equals this entry's index, so the flag alternates: true,
				// false, true for the first three entries.
				entryView.Init(model, spiel, tag, detailEntries.Count % 2 == 0);

				return entryView;
			}

			return null;
		}
	}
}
