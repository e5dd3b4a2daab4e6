/*
 * One row of a league schedule: team names, score, alternating row colour and an own-match
 * highlight, plus a button that opens a played own match or the start screen of an open one.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public class SpielPlanEntryView : MonoBehaviour
	{
		public Image Background;
		public Color EvenColor;
		public Color OddColor;
		public Text HeimTeam;
		public Text AuswaertsTeam;
		public Text Ergebnis;
		public GameObject OwnSpielHighlight;
		public Button SpielButton;

		private LigaWrapper model;
		private LigaSpiel spiel;
		private int spieltag;

		public void Init(LigaWrapper model, LigaSpiel spiel, int spieltag, bool isEven)
		{
			this.model = model;
			this.spiel = spiel;
			this.spieltag = spieltag;

			// The caller decides even or odd; this row only picks the matching colour.
			Background.color = isEven ? EvenColor : OddColor;
			HeimTeam.text = model.GetTeamName(spiel.Heim);
			AuswaertsTeam.text = model.GetTeamName(spiel.Auswaerts);
			OwnSpielHighlight.SetActive(model.IsOwnSpiel(spiel));
			SpielButton.onClick.RemoveAllListeners();
			SpielButton.onClick.AddListener(OnSpielButton);

			UpdateEntry();
		}

		/// <summary>
		/// Reads the stored match again, so it can be called after a result changes without a new
		/// Init.
		/// </summary>
		public void UpdateEntry()
		{
			// The score counts the goal entries per side, so two home goals and one away goal show
			// "2 : 1".
			Ergebnis.text = spiel.LigaErgebnis != LigaSpielErgebnis.Ungespielt
				? spiel.ToreHeim.Count + " : " + spiel.ToreAuswaerts.Count
				: "- : -";

			// ein eigenes Spiel: gespielt zum Ansehen, ein offenes Heimspiel zum Starten
			bool isGespielt = spiel.LigaErgebnis != LigaSpielErgebnis.Ungespielt;
			// && binds tighter than ||, so the button shows for an own match that is either
			// played, or a home match whose match day is available.
			SpielButton.gameObject.SetActive(model.IsOwnSpiel(spiel) && (isGespielt || model.IsHeimSpiel(spiel) && model.IsSpielVerfuegbar(spieltag)));
		}

		private void OnSpielButton()
		{
			// Played matches request ShowMatch and unplayed ones ShowSpielStarten, both with the
			// stored match day.
			LigaEvents ev = spiel.LigaErgebnis != LigaSpielErgebnis.Ungespielt ? LigaEvents.ShowMatch : LigaEvents.ShowSpielStarten;
			IoC.Get<IEventSystem>().Notify(new LigaEventsPayload(ev, spieltag));
		}
	}
}
