/*
 * Wraps an in-game shop start position in a payload; the constructor stores its argument in the
 * public Position field.
 */
using Evmefen.Prilaza.Presentation.Features.IngameShop;

namespace Assets.Evmefen.Prilaza.Presentation.Features.NoResourcesPopUp
{
    public class NoResourcesEventPayload
    {
        public NoResourcesEventPayload(IngameShopStartPosition type)
        {
            Position = type;
        }

        public IngameShopStartPosition Position;
    }
}
