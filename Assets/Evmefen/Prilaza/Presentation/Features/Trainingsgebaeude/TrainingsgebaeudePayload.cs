/*
 * Carries a training building event, as sent through the event system by the card views. Every
 * constructor chains back to the one that takes only the event, so Event is always set. Fields a
 * constructor does not take keep their defaults, which leaves SlotId at 0 and the other fields
 * null.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsgebaeudePayload
    {
        public TrainingsgebaeudeEvent Event;
        public int SlotId;
        public string UniqueID;
        public TrainingsitemWrapper TrainingsItemWrapper;
        public List<FussballspielerCandidate> Fussballspieler;

        public TrainingsgebaeudePayload(TrainingsgebaeudeEvent ev)
        {
            Event = ev;
        }

        public TrainingsgebaeudePayload(TrainingsgebaeudeEvent ev, string uniqueID) : this(ev)
        {
            UniqueID = uniqueID;
        }

        public TrainingsgebaeudePayload(TrainingsgebaeudeEvent ev, int slotId) : this(ev)
        {
            SlotId = slotId;
        }

        public TrainingsgebaeudePayload(TrainingsgebaeudeEvent ev, TrainingsitemWrapper trainingsitemWrapper) : this(ev)
        {
            this.TrainingsItemWrapper = trainingsitemWrapper;
        }

        public TrainingsgebaeudePayload(TrainingsgebaeudeEvent ev, int slotId, TrainingsitemWrapper trainingsitemWrapper) : this(ev, slotId)
        {
            this.TrainingsItemWrapper = trainingsitemWrapper;
        }

        /// <summary>
        /// The widest overload chains through the slot and item overloads, setting all four fields.
        /// </summary>
        public TrainingsgebaeudePayload(TrainingsgebaeudeEvent ev, int slotId, TrainingsitemWrapper trainingsitemWrapper, List<FussballspielerCandidate> fussballspieler) : this(ev, slotId, trainingsitemWrapper)
        {
            Fussballspieler = fussballspieler;
        }

    }
}
