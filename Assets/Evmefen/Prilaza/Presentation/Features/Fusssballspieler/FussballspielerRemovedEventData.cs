/*
 * Pairs a player event type with the list of removed player candidates. The constructor stores the
 * given list reference itself, so later changes to that list show through RemovedPlayers.
 */
namespace Evmefen.Prilaza.Presentation.Features.Fusssballspieler
{
    using System.Collections.Generic;

    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Presentation.Features.Fusssballspieler;

    public class FussballspielerRemovedEventData
    {
        public List<FussballspielerCandidate> RemovedPlayers;
        public FussballspielerEvents Event;

        public FussballspielerRemovedEventData(FussballspielerEvents eventType, List<FussballspielerCandidate> payload)
        {
            Event = eventType;    
            RemovedPlayers = payload;    
        }
    }
}
