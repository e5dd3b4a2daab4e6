/*
 * Shows the state icon over a lootbox building. The model's State and UniqueId select an icon
 * wrapper from IHoverIconProvider, and the wrapper gives the icon type for that state. The
 * HoverIconLoader singleton loads that type into ActiveImage. Active and shine images are shown
 * together only when the type is not None.
 */
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class LootboxBuildingStateHoverView : BaseBuildingStateHoverView
    {
        public void Init(LootboxGebaeudeStatesModel lootboxStateWrapper)
        {
            UpdateIcons(lootboxStateWrapper);
        }

        private void UpdateIcons(LootboxGebaeudeStatesModel lootboxStateWrapper)
        {
            var state = lootboxStateWrapper.State;
            var uniqueId = lootboxStateWrapper.UniqueId;
            
            var iconProvider = IoC.Get<IHoverIconProvider>();
            var wrapper = iconProvider.GetHoverIconWrapper(state, uniqueId);

            // A null wrapper means this lootbox has no icons; only ActiveImage is hidden and
            // ShineImage keeps its previous state.
            if (wrapper == null)
            {
                ActiveImage.gameObject.SetActive(false);
                return;
            }
            
            var type =  wrapper.GetHoverIcon(state);
            SingletonMonoBehaviour<HoverIconLoader>.Instance.SetIcon(type, ActiveImage);
            
            ActiveImage.gameObject.SetActive(type != HoverIconTyp.None);
            ShineImage.gameObject.SetActive(type != HoverIconTyp.None);
        }
    }
}
