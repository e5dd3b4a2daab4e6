/*
 * Sent through the event system when a player slot is touched. It carries the event kind, the slot
 * that raised it and that slot's candidate.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.TrainingAbholen;

namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
    public class TrainingAbholenPayload
    {
        public TrainingAbholenPayload(TrainingAbholenPayloadEvent ev, TrainingAbholenPlayerSlot slot, FussballspielerCandidate fussballspieler)
        {
            Fussballspieler = fussballspieler;
            Event = ev;
            Slot = slot;
        }

        public TrainingAbholenPayloadEvent Event { get; set; }
        public TrainingAbholenPlayerSlot Slot { get; set; }
        public FussballspielerCandidate Fussballspieler { get; set; }
    }
}
