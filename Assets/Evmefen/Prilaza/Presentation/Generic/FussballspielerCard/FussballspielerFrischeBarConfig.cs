/*
 * Fills a bar image by the ratio of current to maximum Frische and picks a green, orange or red
 * sprite from that ratio.
 */
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFrischeBarConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Image FrischeImage;
        public Sprite GreenFrische;
        public Sprite OrangeFrische;
        public Sprite RedFrische;
        public bool UseOrangeSprite = true;

        public void Init(Fussballspieler fussballspieler)
        {
            Init(fussballspieler, fussballspieler.MaximaleFrische);
        }

        public void Init(Fussballspieler fussballspieler, float maxFrische)
        {
            // The orange sprite is required only when UseOrangeSprite is on; any missing reference
            // logs an error and leaves the bar unchanged.
            if (FrischeImage == null || GreenFrische == null || RedFrische == null ||
                UseOrangeSprite && OrangeFrische == null)
            {
                Debug.LogError("Frische Image missing");
                return;
            }

            float ratio = fussballspieler.AktuelleFrische/maxFrische;
            FrischeImage.fillAmount = ratio;

            // With orange, green starts at 2/3 and orange at 1/3, with red below that; without
            // orange, green starts at 1/3. For example 50 of 100 gives 0.5, which is orange, or
            // green when UseOrangeSprite is off.
            var threshold = UseOrangeSprite
                ? 2f / 3f
                : 1f / 3f;
            if (ratio >= threshold)
            {
                FrischeImage.sprite = GreenFrische;
            }
            else if (UseOrangeSprite && ratio >= 1f / 3f)
            {
                FrischeImage.sprite = OrangeFrische;
            }
            else
            {
                FrischeImage.sprite = RedFrische;
            }
        }
    }
}
