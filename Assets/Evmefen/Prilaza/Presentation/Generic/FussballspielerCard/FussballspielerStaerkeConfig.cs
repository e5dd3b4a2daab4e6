/*
 * Writes the player's Spielerstaerke into the strength text through its int loca var; the text
 * must be assigned, as there is no null check.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerStaerkeConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Text FussballspielerStaerkeText;

        public void Init(Fussballspieler fussballspieler)
        {
            FussballspielerStaerkeText.text = fussballspieler.Spielerstaerke.ToIntLocaVar().GetValue();
        }
    }
}
