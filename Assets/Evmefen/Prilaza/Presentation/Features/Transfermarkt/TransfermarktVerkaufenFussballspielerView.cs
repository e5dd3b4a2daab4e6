/*
 * A player card on the selling tab that blocks players who are currently in training. After the
 * base Init or UpdateView it reruns InitCard. InitCard configures each promotion-config component
 * on this GameObject with the candidate and Price, shows the training overlay, and disables the
 * sell button for players in training.
 */
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    public class TransfermarktVerkaufenFussballspielerView : TransfermarktFussballspielerView
    {
        public GameObject InTrainingOverlay;
        public Resource Price { get; set; }
        public FlyUpView FlyUpText;

        public override void Init()
        {
            base.Init();
            InitCard();
        }

        public override void UpdateView()
        {
            base.UpdateView();
            InitCard();
        }

        protected override void OnCostButtonKlick()
        {

            // Checked here as well as through interactable, so this handler never highlights a
            // player in training.
            if (Candidate.IsInTraining)
            {
                return;
            }

            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.HighlightSpieler,
                Candidate));
        }

        private void InitCard()
        {
            // GetComponents searches only this GameObject, not its children.
            var comps = GetComponents<IFussballspielerPromotionTransfermarktConfig>();
            foreach (var comp in comps)
            {
                comp.Init(Candidate, Price, false);
            }

            InTrainingOverlay.SetActive(Candidate.IsInTraining);
            SellBuyButton.interactable = !Candidate.IsInTraining;
        }
    }
}
