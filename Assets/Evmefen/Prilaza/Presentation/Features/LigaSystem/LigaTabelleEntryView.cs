/*
 * Writes one league table row: it sets the background and every BgElements image to the given
 * colours, toggles the two divider objects, and fills the text fields from the wrapper and its
 * Entity.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaTabelleEntryView : MonoBehaviour
    {
        public Image Background;
        public Image[] BgElements;
        public Text Platzierung;
        public Text TeamName;
        public Text Spiele;
        public Text Tore;
        public Text Differenz;
        public Text Punkte;
        public GameObject UpperDivider;
        public GameObject LowerDivider;

        public void UpdateView(int platzierung, LigaTabelleEntryWrapper wrapper, Color bgColor, Color bgElementColor, bool activateUpperDivider, bool activateLowerDivider)
        {
            var wrapperData = wrapper.Entity;

            Background.color = bgColor;
            foreach (Image image in BgElements)
            {
                image.color = bgElementColor;
            }
            UpperDivider.SetActive(activateUpperDivider);
            LowerDivider.SetActive(activateLowerDivider);

            Platzierung.text = platzierung.ToString();
            TeamName.text = wrapper.Clubname;
            Punkte.text = wrapperData.Punkte.ToString();
            // Goals read scored then conceded, so 12 scored and 7 conceded shows as "12 : 7".
            Tore.text = wrapperData.GeschosseneTore + " : " + wrapperData.KassierteTore;
            // The goal difference goes through the loca sign-with-number variable instead of a
            // plain ToString.
            Differenz.text = wrapperData.Differenz.ToSignWithNumberLocaVar().GetValue();
            Spiele.text = wrapper.AmountSpiele.ToString();
        }
    }

}
