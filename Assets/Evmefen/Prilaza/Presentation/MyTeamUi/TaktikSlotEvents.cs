/*
 * Tactic slot events: taps on free, locked or filled slots, setting and removing a tactic item,
 * and closing or toggling the close panel.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public enum TaktikSlotEvents
    {
        FreeTapped,
        LockedTapped,
        FilledTapped,
        SetTaktikItem,
        RemoveTaktikItem,
        CloseAll,
        EnableClosePanel,
        DisableClosePanel
    }
}
