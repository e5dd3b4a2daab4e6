/*
 * Holds the data for one match event: its type, the minute, the score, and the scoring or fouling
 * player.
 */
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ereignis
{
    public class EreignisModel
    {
        public SpielzugEventType EventType;
        public int Minute;
        public int HeimTore;
        public int AuswaertsTore;
        public SpielberichtFussballspieler TorSchuetze;
        public SpielberichtFussballspieler Fouler;
    }
}
