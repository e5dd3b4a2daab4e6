/*
 * Pitch event enum with the single member MannschaftsteilMoved; the trailing comma is legal C#.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public enum MyTeamUiSpielfeldEvent
    {
        MannschaftsteilMoved,
    }
}
