using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Enums;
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

		private LigaSpiel spiel;

		public void Init(LigaWrapper model, LigaSpiel spiel, int tag, bool isEven)
		{
			this.spiel = spiel;

			Background.color = isEven ? EvenColor : OddColor;
			HeimTeam.text = model.GetTeamName(spiel.Heim);
			AuswaertsTeam.text = model.GetTeamName(spiel.Auswaerts);
			OwnSpielHighlight.SetActive(model.IsOwnSpiel(spiel));

			UpdateEntry();
		}

		public void UpdateEntry()
		{
			Ergebnis.text = spiel.LigaErgebnis != LigaSpielErgebnis.Ungespielt
				? spiel.ToreHeim.Count + " : " + spiel.ToreAuswaerts.Count
				: "- : -";
		}
	}
}
