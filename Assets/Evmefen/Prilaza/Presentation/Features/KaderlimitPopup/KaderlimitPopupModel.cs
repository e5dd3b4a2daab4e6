/*
 * Holds the title, info text, current size and limit that KaderlimitPopupView writes into its
 * labels; the constructor copies each argument into its field unchanged.
 */
namespace Evmefen.Prilaza.Presentation.Features.KaderlimitPopup
{
    public class KaderlimitPopupModel
    {
        public string Titel;
        public string InfoText;
        public int CurrentTeamSize;
        public int LimitTeamSize;

        public KaderlimitPopupModel(string titel, string infoText, int currentTeamSize, int limitTeamSize)
        {
            Titel = titel;
            InfoText = infoText;
            CurrentTeamSize = currentTeamSize;
            LimitTeamSize = limitTeamSize;
        }
    }
}
