/*
 * Shows one card icon for a candidate. It uses red-yellow when the candidate is both barred and
 * carrying a yellow card, red when only barred, yellow when only carrying a yellow card, and hides
 * the icon otherwise.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerKartenConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public Sprite GelbeKarte;
        public Sprite RoteKarte;
        public Sprite RotGelbKarte;
        public Image KarteIcon;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            if (KarteIcon == null)
            {
                return;
            }
            // The icon is hidden first, so a reused card drops the icon from an earlier candidate
            // when neither flag holds.
            KarteIcon.gameObject.SetActive(false);
            if (fussballspieler.IsGesperrt || fussballspieler.Entity.HasGelbeKarte)
            {
                KarteIcon.gameObject.SetActive(true);
                if (fussballspieler.IsGesperrt && fussballspieler.Entity.HasGelbeKarte)
                {
                    KarteIcon.sprite = RotGelbKarte;
                }
                else if (fussballspieler.IsGesperrt)
                {
                    KarteIcon.sprite = RoteKarte;
                }
                else if (fussballspieler.Entity.HasGelbeKarte)
                {
                    KarteIcon.sprite = GelbeKarte;
                }
            }
        }
    }
}
