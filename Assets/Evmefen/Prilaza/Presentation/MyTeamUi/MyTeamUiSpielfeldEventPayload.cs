/*
 * Event message from the Spielfeld, naming the event and the Mannschaftsteil it concerns.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiSpielfeldEventPayload
    {
        public MyTeamUiSpielfeldEvent Event { get; set; }
        public Mannschaftsteil Mannschaftsteil { get; set; }
    }
}
