/*
 * Match-start events: StartMatch is 0 and GegnerStaerkeSelected is 1.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public enum  SpielStartenEvents
    {
        StartMatch,
        GegnerStaerkeSelected
    }
}
