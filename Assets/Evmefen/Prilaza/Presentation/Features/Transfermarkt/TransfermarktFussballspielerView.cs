/*
 * Base for a player entry in the Transfermarkt, carrying its Candidate, Angebot and side, with
 * HighlightFrame toggled by Highlight and EndHighlight. Init hooks SellBuyButton to the subclass's
 * OnCostButtonKlick. It removes that listener first, so repeated Init calls do not register it
 * twice. UpdateView does nothing here and is left to subclasses.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Domain.Entities;
    using Framework.Presentation;
    using Shared.Entities.Transfermarkt;
    using UnityEngine;
    using UnityEngine.UI;

    public abstract class TransfermarktFussballspielerView : BaseView
    {
        public Button SellBuyButton;
        public GameObject HighlightFrame;

        public FussballspielerCandidate Candidate { get; set; }
        public TransfermarktAngebot Angebot { get; set; }
        public bool IsOnRightSide { get; set; }

        public virtual void Init()
        {
            SellBuyButton.onClick.RemoveListener(OnCostButtonKlick);
            SellBuyButton.onClick.AddListener(OnCostButtonKlick);
        }

        public virtual void UpdateView()
        {
        }

        public void Highlight()
        {
            HighlightFrame.SetActive(true);
        }

        public void EndHighlight()
        {
            HighlightFrame.SetActive(false);
        }

        protected abstract void OnCostButtonKlick();
    }
}
