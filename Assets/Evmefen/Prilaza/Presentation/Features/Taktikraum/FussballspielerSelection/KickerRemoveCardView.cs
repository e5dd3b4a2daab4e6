using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Presentation.ToolTip;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Taktikraum.FussballspielerSelection
{
    public class KickerRemoveCardView : MonoBehaviour
    {
        public ToolTipText ToolTipText;

        public void Init()
        {
            // The text is read once, in Init. An ILoca must be available from IoC before Init
            // runs.
            ToolTipText.Text = IoC.Get<ILoca>().Get("_INTERFACE_TOOLTIP_KICKER_SELECT_ENTFERNEN_");
        }
    }
}
