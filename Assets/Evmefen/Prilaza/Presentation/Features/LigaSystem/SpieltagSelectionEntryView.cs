/*
 * One entry in a match-day selector: the label shows the day index plus one, a click asks the
 * parent LigaSpielPlanController to show that day, and UpdateState marks the entry selected.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public class SpieltagSelectionEntryView : MonoBehaviour
	{
		public Text SpieltagLabel;
		public GameObject Selected;
		public Button SelectButton;

		private int spieltag;

		public void Init(int spieltag)
		{
			this.spieltag = spieltag;
			// The stored index is zero-based: spieltag 0 is shown as 1.
			SpieltagLabel.text = (spieltag + 1).ToIntLocaVar().GetValue();

			SelectButton.onClick.RemoveAllListeners();
			// The parent controller is looked up at click time, not when the entry is set up.
			SelectButton.onClick.AddListener(() => GetComponentInParent<LigaSpielPlanController>().ShowSpieltag(this.spieltag));
		}

		public void UpdateState(int spieltag)
		{
			Selected.SetActive(IsCurrentSpielTag(spieltag));
		}

		public bool IsCurrentSpielTag(int spieltag)
		{
			return this.spieltag == spieltag;
		}
	}
}
