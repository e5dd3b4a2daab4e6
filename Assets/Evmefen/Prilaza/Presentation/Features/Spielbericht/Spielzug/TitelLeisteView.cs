/*
 * Fills the title bar with the localised separator text and both team names. A null or empty name
 * is replaced by the localised default club name.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug
{
    public class TitelLeisteView : MonoBehaviour
    {
        public Text VsLabel;
        public Text HeimLabel;
        public Text AuswaertsLabel;

        public void Init(string heimName, string auswaertsName)
        {
            VsLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_TITLE_SPIELBERICHT_VS_");
            // Each name falls back independently, so one team can show its own name while the
            // other shows the default.
            HeimLabel.text = !string.IsNullOrEmpty(heimName) ? heimName : IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_"); 
            AuswaertsLabel.text = !string.IsNullOrEmpty(auswaertsName) ? auswaertsName : IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_"); ;            
        }
    }
}
