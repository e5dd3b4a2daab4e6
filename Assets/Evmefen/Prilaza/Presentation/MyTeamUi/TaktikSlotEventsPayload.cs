/*
 * Carries a tactic slot event together with its side. The chained constructors add the slot id and
 * then the item, so values not passed keep their defaults: SlotId is 0 and ItemWrapper is null, as
 * for CloseAll.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class TaktikSlotEventsPayload
    {
        public TaktikSlotEventsPayload(TaktikSlotEvents ev, bool isOffensiv)
        {
            Event = ev;
            IsOffensiv = isOffensiv;
        }

        public TaktikSlotEventsPayload(TaktikSlotEvents ev, bool isOffensiv, int slotId) : this(ev, isOffensiv)
        {
            SlotId = slotId;
        }

        public TaktikSlotEventsPayload(TaktikSlotEvents ev, bool isOffensiv, int slotId, TaktikItemWrapper itemWrapper) : this(ev, isOffensiv, slotId)
        {
            ItemWrapper = itemWrapper;
        }

        public TaktikSlotEvents Event { get; private set; }

        public bool IsOffensiv { get; private set; }

        public int SlotId { get; private set; }

        public TaktikItemWrapper ItemWrapper { get; private set; }
    }
}
