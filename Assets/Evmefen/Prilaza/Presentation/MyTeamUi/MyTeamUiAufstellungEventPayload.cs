/*
 * Carries one lineup event plus optional data: the event alone, a candidate with a target
 * position, or a formation. Members not set by the chosen constructor keep their defaults, null
 * for references and the first enum value for Position. Setters are private, so a payload cannot
 * change after it is constructed.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiAufstellungEventPayload
    {
        public MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents ev)
        {
            Event = ev;
        }

        public MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents ev, FussballspielerCandidate candidate, Fussballspielerposition position) : this(ev)
        {
            Position = position;
            Candidate = candidate;
        }

        public MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents ev, Spielsystem spielsystem) : this(ev)
        {
            Spielsystem = spielsystem;
        }

        public  MyTeamUiAufstellungEvents Event { get; private set; }

        public FussballspielerCandidate Candidate { get; private set; }

        public Fussballspielerposition Position { get; private set; }
        public Spielsystem Spielsystem { get; private set; }
    }
}
