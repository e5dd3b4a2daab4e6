/*
 * Lists the player's league matches, upcoming or past, with one prefab per match, and marks the
 * matching tab. Init stores the league and shows upcoming matches, each tab switch rebuilds the
 * list, and Exit destroys the entries.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public class MeineLigaSpieleController : MonoBehaviour
	{
		public Transform SpieleContent;
		public GameObject SpielPrefab;
		public MeineLigaSpieleButtonView AnstehendeSpieleButton;
		public MeineLigaSpieleButtonView VergangeneSpieleButton;

		private LigaWrapper model;
		private bool showVergangeneSpiele;
		private readonly List<SpielPlanEntryView> entries = new List<SpielPlanEntryView>();

		public void Init(LigaWrapper model)
		{
			this.model = model;
			ShowAnstehendeSpiele();
		}

		public void Exit()
		{
			ClearSpiele();
		}

		public void ShowAnstehendeSpiele()
		{
			showVergangeneSpiele = false;
			UpdateSpiele();
		}

		public void ShowVergangeneSpiele()
		{
			showVergangeneSpiele = true;
			UpdateSpiele();
		}

		public void UpdateSpiele()
		{
			// Exactly one of the two tabs is marked active.
			AnstehendeSpieleButton.UpdateView(!showVergangeneSpiele);
			VergangeneSpieleButton.UpdateView(showVergangeneSpiele);

			ClearSpiele();

			// Reads the stored model, so Init must have run before either tab is shown.
			List<LigaSpielWrapper> spiele = showVergangeneSpiele ? model.GetVergangeneSpiele() : model.GetAnstehendeSpiele();
			foreach (LigaSpielWrapper spiel in spiele)
			{
				var entry = Instantiate(SpielPrefab, SpieleContent).GetComponent<SpielPlanEntryView>();
				// Count is read before Add, so rows alternate starting with even: the first row
				// gets even shading, the second odd.
				entry.Init(model, spiel.Entity, spiel.Spieltag, entries.Count % 2 == 0);
				entries.Add(entry);
			}
		}

		private void ClearSpiele()
		{
			foreach (SpielPlanEntryView entry in entries)
				Destroy(entry.gameObject);
			entries.Clear();
		}
	}
}
