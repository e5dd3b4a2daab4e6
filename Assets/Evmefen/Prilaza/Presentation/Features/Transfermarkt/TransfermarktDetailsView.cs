/*
 * Base for the Transfermarkt detail panels. PurchaseButton only opens ConfirmPanel, and
 * ConfirmButton runs the subclass's OnPurchaseButtonClick. UpdateView stores the shown candidate,
 * closes the panel and passes candidate and resource to every
 * IFussballspielerPromotionTransfermarktConfig component on this object.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Domain.Entities;
    using Framework.Presentation;
    using Generic.FussballspielerPromotionCard;
    using Shared.Entities;
    using UnityEngine;
    using UnityEngine.UI;

    public abstract class TransfermarktDetailsView : BaseView
    {
        public Button PurchaseButton;
        public Text PurchaseButtonText;
        public GameObject ConfirmPanel;
        public Button ConfirmButton;
        public Text ConfirmDescriptionText;

        /// <summary>
        /// Set by UpdateView and reset to null by ResetView, so OnPurchaseButtonClick in a subclass
        /// sees null when no candidate is shown.
        /// </summary>
        protected FussballspielerCandidate candidate;

        public virtual void Init()
        {
            PurchaseButton.onClick.AddListener(() => ConfirmPanel.SetActive(true));
            ConfirmButton.onClick.AddListener(OnPurchaseButtonClick);
            ConfirmPanel.SetActive(false);
        }

        public void UpdateView(FussballspielerCandidate candidate, Resource resource)
        {
            this.candidate = candidate;
            ConfirmPanel.SetActive(false);

            foreach (var component in GetComponents<IFussballspielerPromotionTransfermarktConfig>())
            {
                component.Init(candidate, resource, false);
            }
        }

        public virtual void ResetView()
        {
            candidate = null;
            ConfirmPanel.SetActive(false);
        }

        protected abstract void OnPurchaseButtonClick();
    }
}
