/*
 * Event data for a player choice at a pitch position; a null Fussballspieler means nothing is
 * selected, which IsSelected reflects.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class SelectionFussballspielerEventPayload
    {
        public FussballspielerCandidate Fussballspieler { get; set; }
        public bool IsSelected => Fussballspieler != null;
        public Fussballspielerposition Fussballspielerposition { get; set; }
    }
}
