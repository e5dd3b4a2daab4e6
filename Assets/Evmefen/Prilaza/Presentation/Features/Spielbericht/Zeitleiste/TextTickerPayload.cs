/*
 * Carries what TextTicker.UpdateSpielzug passes to the localization for a goal row: the event, the
 * player, the club name, the home and away goals, and the IsHeim flag.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
    public class TextTickerPayload
    {
        public SpielberichtFussballspieler Fussballspieler;
        public SpielzugEvent SpielzugEvent;
        public string Clubname;
        public int HeimTore;
        public int AuswaertsTore;
        public bool IsHeim;

        public TextTickerPayload(SpielberichtFussballspieler fussballspieler, SpielzugEvent spielzugEvent, string clubname, int heimTore, int auswaertsTore, bool isHeim)
        {
            IsHeim = isHeim;
            Fussballspieler = fussballspieler;
            SpielzugEvent = spielzugEvent;
            Clubname = clubname;
            HeimTore = heimTore;
            AuswaertsTore = auswaertsTore;
        }
    }
}
