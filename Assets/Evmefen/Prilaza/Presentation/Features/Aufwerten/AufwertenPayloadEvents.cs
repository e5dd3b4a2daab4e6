/*
 * Event payload for the upgrade feature, built through chained constructors. ItemId stays 0 unless
 * it is passed in, and PreviousAufwertenModel stays null unless the three-argument constructor
 * supplies a model.
 */
namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenPayloadEvents
    {
        public AufwertenEvents Ev;
        public long ItemId;

        public AufwertenPayloadEvents(AufwertenEvents ev)
        {
            Ev = ev;
        }

        public AufwertenPayloadEvents(AufwertenEvents ev, long itemId) : this(ev)
        {
            ItemId = itemId;
        }

        public AufwertenPayloadEvents(AufwertenEvents ev, long itemId, AufwertenModel previousModel) : this(ev, itemId)
        {
            this.ItemId = itemId;
            PreviousAufwertenModel = previousModel;
        }

        public AufwertenModel PreviousAufwertenModel { get; private set; }
    }
}
