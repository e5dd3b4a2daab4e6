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

		private int tag;

		public void Init(int tag)
		{
			this.tag = tag;
			SpieltagLabel.text = (tag + 1).ToIntLocaVar().GetValue();

			SelectButton.onClick.RemoveAllListeners();
			SelectButton.onClick.AddListener(() => GetComponentInParent<LigaSpielPlanController>().ShowSpieltag(this.tag));
		}

		public void UpdateState(int spieltag)
		{
			Selected.SetActive(IsCurrentSpielTag(spieltag));
		}

		public bool IsCurrentSpielTag(int spieltag)
		{
			return tag == spieltag;
		}
	}
}
