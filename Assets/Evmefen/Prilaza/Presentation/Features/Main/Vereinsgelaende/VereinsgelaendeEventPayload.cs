/*
 * Message sent through the event system for club-ground events. Every constructor sets Event; the
 * others optionally add a building type and instance id, or a Gebaeude. Values that a constructor
 * does not set keep their defaults: null, zero or the enum's default.
 */
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class VereinsgelaendeEventPayload
    {
        /// <summary>
        /// Null unless the constructor that takes a Gebaeude was used.
        /// </summary>
        public Gebaeude Gebaeude;

        public VereinsgelaendeEventPayload(long gebaeudeInstanceId, GebaeudeTyp typ, VereinsgelaendeEvents @event)
        {
            GebaeudeTyp = typ;
            GebaeudeInstanceId = gebaeudeInstanceId;
            Event = @event;
        }

        /// <summary>
        /// Chains to the Event-only constructor, so GebaeudeTyp and GebaeudeInstanceId stay at
        /// their defaults.
        /// </summary>
        public VereinsgelaendeEventPayload(VereinsgelaendeEvents @event, Gebaeude gebaeude) : this(@event)
        {
            Gebaeude = gebaeude;
        }

        public VereinsgelaendeEventPayload(VereinsgelaendeEvents @event)
        {
            Event = @event;
        }

        public GebaeudeTyp GebaeudeTyp { get; set; }
        public long GebaeudeInstanceId { get; set; }
        public VereinsgelaendeEvents Event { get; set; }
    }
}
