/*
 * Writes a player's Frische into an optional text. It shows current of maximum through
 * XofYLocaVar, or, through the second overload, can show the maximum alone.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFrischeTextConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Text FrischeText;

        public void Init(Fussballspieler fussballspieler)
        {
            if (FrischeText != null)
            {
                FrischeText.text = new XofYLocaVar(fussballspieler.AktuelleFrische,
                    fussballspieler.MaximaleFrische, true).GetValue();
            }
        }

        /// <summary>
        /// Passing false produces the same text as the one-argument Init.
        /// </summary>
        public void Init(Fussballspieler fussballspieler, bool showOnlyMaxFrische)
        {
            if (FrischeText != null)
            {
                if (showOnlyMaxFrische)
                {
                    // Only MaximaleFrische is shown here, formatted as an integer loca var, so
                    // current Frische is left out entirely.
                    FrischeText.text = new IntLocaVar(fussballspieler.MaximaleFrische).GetValue();
                }
                else
                {
                    FrischeText.text = new XofYLocaVar(fussballspieler.AktuelleFrische,
                        fussballspieler.MaximaleFrische, true).GetValue();
                }
            }
        }
    }
}
