/*
 * Shows one state icon over a feature building. Init asks the IoC-registered IHoverIconProvider
 * for an icon wrapper matching the model's State and UniqueId. It then asks that wrapper for the
 * icon type of the state and loads that sprite into ActiveImage through the HoverIconLoader
 * singleton. The active and shine images are shown only when the type is not None.
 */
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class FeatureStateHoverView : BaseBuildingStateHoverView
    {
        public void Init(GeneralGebaeudeStatesModel model)
        {
            UpdateIcons(model);
        }

        private void UpdateIcons(GeneralGebaeudeStatesModel stateModel)
        {
            var iconProvider = IoC.Get<IHoverIconProvider>();
            var wrapper = iconProvider.GetHoverIconWrapper(stateModel.State, stateModel.UniqueId);
            
            // ShineImage is not changed in this branch, so it keeps whatever visibility it had
            // before.
            if (wrapper == null)
            {
                // this featuregebaeude has no hover icons
                ActiveImage.gameObject.SetActive(false);
                return;
            }
            
            var type =  wrapper.GetHoverIcon(stateModel.State);
            SingletonMonoBehaviour<HoverIconLoader>.Instance.SetIcon(type, ActiveImage);
            
            ActiveImage.gameObject.SetActive(type != HoverIconTyp.None);
            ShineImage.gameObject.SetActive(type != HoverIconTyp.None);
        }
    }
}
