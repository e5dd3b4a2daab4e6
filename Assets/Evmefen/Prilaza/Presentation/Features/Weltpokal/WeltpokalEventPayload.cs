/*
 * A message object published on the event system. Event names what happened, and two constructors
 * also fill the one extra field a lootbox click or a replay request needs. Fields a constructor
 * leaves unset keep their defaults, 0 or Guid.Empty.
 */
using System;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalEventPayload
    {
        public WeltpokalEvents Event;
        public int LootboxIndex;
        public Guid SpielberichtId;

        public WeltpokalEventPayload(WeltpokalEvents weltpokalEvent)
        {
            Event = weltpokalEvent;
        }

        /// <summary>
        /// Chains to the first constructor, so Event becomes LootboxButtonPressed before the index
        /// is stored.
        /// </summary>
        public WeltpokalEventPayload(int lootboxIndex)
            : this(WeltpokalEvents.LootboxButtonPressed)
        {
            LootboxIndex = lootboxIndex;
        }

        /// <summary>
        /// Chains to the first constructor, so Event becomes ReplayButtonPressed before the report
        /// id is stored.
        /// </summary>
        public WeltpokalEventPayload(Guid spielbericht)
            : this(WeltpokalEvents.ReplayButtonPressed)
        {
            SpielberichtId = spielbericht;
        }
    }
}
