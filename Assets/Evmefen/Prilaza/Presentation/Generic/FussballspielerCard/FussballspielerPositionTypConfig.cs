/*
 * Labels a position with localized text and an icon for its part of the team. The text comes from
 * IFussballspielerLocaProvider. The icon comes from mapping the position to a Mannschaftsteil and
 * picking one of four sprites.
 */
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerPositionTypConfig : MonoBehaviour, IFussballspielerpositionConfig
    {
        public Sprite PositionIconTor;
        public Sprite PositionIconAbwehr;
        public Sprite PositionIconMittelfeld;
        public Sprite PositionIconSturm;
        public Image PositionImage;
        public Text PositionText;

        public void Init(Fussballspielerposition position)
        {
            // The text is optional and written before the image checks, so it still updates when
            // the image or the sprites are missing.
            if (PositionText != null)
            {
                PositionText.text = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(position);
            }

            if (PositionImage == null)
            {
                Debug.LogError("Missing PositionIcon image");
                return;
            }

            // All four sprites must be set; a single missing one stops the icon update even if it
            // is not the sprite needed for this position.
            if (PositionIconTor == null || PositionIconAbwehr == null || PositionIconMittelfeld == null ||
                PositionIconSturm == null)
            {
                Debug.LogError("Missing PositionIcon Sprites");
                return;
            }

            Mannschaftsteil mannschaftsteil = position.GetMannschaftsteil();
            Sprite chosenSprite = null;
            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Tor:
                    chosenSprite = PositionIconTor;
                    break;
                case Mannschaftsteil.Abwehr:
                    chosenSprite = PositionIconAbwehr;
                    break;
                case Mannschaftsteil.Mittelfeld:
                    chosenSprite = PositionIconMittelfeld;
                    break;
                case Mannschaftsteil.Sturm:
                    chosenSprite = PositionIconSturm;
                    break;
                // A Mannschaftsteil outside the four cases leaves chosenSprite null, which clears
                // the image's sprite.
                default:
                    break;
            }
            PositionImage.sprite = chosenSprite;
        }
    }
}
