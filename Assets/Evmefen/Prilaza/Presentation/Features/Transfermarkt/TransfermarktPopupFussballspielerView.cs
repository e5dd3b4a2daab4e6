/*
 * Card wrapper inside the popup that shows one candidate. Init simply renders through UpdateView,
 * and when CardView is unassigned both calls do nothing.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Domain.Entities;
    using Framework.Presentation;
    using Generic.FussballspielerCard;
    using Loca.Vars;
    using UnityEngine;
    using UnityEngine.UI;

    public class TransfermarktPopupFussballspielerView : BaseView
    {
        public FussballspielerCardView CardView;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            UpdateView(fussballspieler);
        }

        public void UpdateView(FussballspielerCandidate fussballspieler)
        {
            if (CardView != null)
            {
                CardView.Init(fussballspieler);
            }
        }
    }
}
