/*
 * Fills the pre-match info panel. The opponent's name is always set, then exactly one of two
 * panels is active: the league panel filled from ligaInfo, or, when ligaInfo is null, the
 * Weltpokal panel.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class SpielStartenSpielInfoController : MonoBehaviour
    {
        public Text GegnerName;

        public GameObject LigaInfo;
        public Text Spieltag;
        public Text LigaLevel;
        public Text OwnPosition;
        public Text EnemyPosition;

        public GameObject WeltpokalInfo;
        public Text WeltpokalStufe;

        public void Init(SpielStartenModel model, SpielStartenLigaInfo ligaInfo, int weltpokalStufeId)
        {
            GegnerName.text = model.GetGegenspielerName();

            LigaInfo.SetActive(ligaInfo != null);
            WeltpokalInfo.SetActive(ligaInfo == null);

            if (ligaInfo != null)
            {
                Spieltag.text = ligaInfo.Spieltag.ToString();
                LigaLevel.text = ligaInfo.LigaLevel.ToString();
                OwnPosition.text = ligaInfo.OwnPosition.ToString();
                EnemyPosition.text = ligaInfo.EnemyPosition.ToString();
            }
            else
            {
                // weltpokalStufeId is read only on this path and is shown as the plain number.
                WeltpokalStufe.text = weltpokalStufeId.ToString();
            }
        }
    }
}
