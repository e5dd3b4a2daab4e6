/*
 * Keeps a match report and decides who won from the goals. For example, 3:1 gives Home, 1:3 gives
 * Enemy and 2:2 gives Draw.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis
{
    public class ErgebnisModel
    {
        public MatchWinner WinnerOfMatch;
        public Evmefen.Shared.Entities.Spielbericht Spielbericht;

        public ErgebnisModel(Evmefen.Shared.Entities.Spielbericht spielbericht)
        {
            Spielbericht = spielbericht;
            if (spielbericht.HeimTore > spielbericht.AuswaertsTore)
                WinnerOfMatch = MatchWinner.Home;
            else if (spielbericht.HeimTore < spielbericht.AuswaertsTore)
                WinnerOfMatch = MatchWinner.Enemy;
            else
                WinnerOfMatch = MatchWinner.Draw;
        }
    }
}
