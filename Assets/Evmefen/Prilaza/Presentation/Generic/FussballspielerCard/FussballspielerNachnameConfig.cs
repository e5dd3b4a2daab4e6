/*
 * Copies the player's surname straight into an optional text without localization formatting, and
 * skips the write when no text is assigned.
 */
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerNachnameConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Text Nachname;

        public void Init(Fussballspieler fussballspieler)
        {
            if (Nachname != null)
            {
                Nachname.text = fussballspieler.Nachname;
            }
        }
    }
}
