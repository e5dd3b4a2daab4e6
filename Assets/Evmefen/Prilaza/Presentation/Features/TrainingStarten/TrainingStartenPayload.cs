/*
 * Carries footballer candidates through the event system. The list constructor marks the payload
 * as a plain list with EventPayload set to None. The second constructor wraps a single candidate
 * in a one-element list and tags it with a drag-drop event, which is what the player slot sends
 * with SlotDragEvent on a drop.
 */
using Evmefen.Prilaza.Domain.Entities;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
    public class TrainingStartenPayload
    {
        public List<FussballspielerCandidate> Fussballspieler { get; set; }
        public TrainingDragDropEvents EventPayload;
        public TrainingStartenPayload(List<FussballspielerCandidate> fussballspieler)
        {
            Fussballspieler = fussballspieler;
            EventPayload = TrainingDragDropEvents.None;
        }

        public TrainingStartenPayload(TrainingDragDropEvents eventPayload, FussballspielerCandidate fussballspieler)
        {
            var fussballspielerCandicates = new List<FussballspielerCandidate> { fussballspieler };
            Fussballspieler = fussballspielerCandicates;
            EventPayload = eventPayload;
        }
    }
}
