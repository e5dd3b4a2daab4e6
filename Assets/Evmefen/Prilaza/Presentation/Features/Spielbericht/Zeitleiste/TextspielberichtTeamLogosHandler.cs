/*
 * Holds a team's shirt and crest images. SetLogos replaces the stored Image references themselves
 * rather than the sprites those images display.
 */
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
	public class TextspielberichtTeamLogosHandler : MonoBehaviour
    {
        public Image TrikotImage;
        public Image WappenImage;

        public void SetLogos(Image trikot, Image wappen)
        {
            TrikotImage = trikot;
            WappenImage = wappen;
        }
    }
}
