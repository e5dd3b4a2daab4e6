/*
 * Carries a player candidate, an event kind and a position together as one payload object, with no
 * logic of its own.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerCardEventPayload
    {
        public FussballspielerCandidate FussballspielerCandidate { get; set; }
        public FussballspielerCardEvents EventType { get; set; }
        public Fussballspielerposition Fussballspielerposition { get; set; }
    }
}
