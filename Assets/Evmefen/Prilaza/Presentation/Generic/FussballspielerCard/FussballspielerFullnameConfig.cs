/*
 * Sets an optional name text to the player's full name, built by the
 * ToFussballspielerFullNameLocaVar extension; with no text assigned it does nothing.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFullnameConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Text Name;

        public void Init(Fussballspieler fussballspieler)
        {
            if (Name != null)
            {
                Name.text = fussballspieler.ToFussballspielerFullNameLocaVar().GetValue();
            }
        }
    }
}
