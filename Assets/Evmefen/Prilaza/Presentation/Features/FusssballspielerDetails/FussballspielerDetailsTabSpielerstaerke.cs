/*
 * Shows the strength tab: experience and training points against their maximums, the rewards of
 * the next strength level, the upgrade cost, and the flip and upgrade buttons. UpdateView gets the
 * cost from its caller and sets every state. FlipCards and Aufwerten are public handlers;
 * Aufwerten only publishes a FussballspielerAufwerten event and leaves the upgrade to subscribers.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;
    using Evmefen.Framework.Platform.EventSystem;

    public class FussballspielerDetailsTabSpielerstaerke : MonoBehaviour
    {
        public Text ErfahrungspunkteStatus;
        public Text TrainingspunkteStatus;
        public FlipAnimation FlipAnimation;

        public GameObject AttributeFaehigkeitsSlot;
        public GameObject AttributeFrischeSlot;

        public Text ReceiveClublevelPunkte;
        public Text ReceiveFrische;
        public Text ReceiveFaehigkeitsSlots;

        public Button AufwertenButton;

        public ButtonStateView AufwertenButtonStateView;

        public Button FlipButton;

        public ButtonStateView FlipButtonStateView;

        public Text AufwertenCostsText;

        public Animator[] StaerkeaufstiegShineAnimators;

        public void UpdateView(FussballspielerCandidate fussballspieler, int aufstiegsCosts)
        {
            var maxXp = fussballspieler.MaxXp;
            var maxTp = fussballspieler.MaxTp;
            var xp = fussballspieler.Entity.Erfahrungspunkte;
            var tp = fussballspieler.Entity.Trainingspunkte;


            this.AufwertenCostsText.text = aufstiegsCosts.ToString();

            // Both maximums at zero means the player is fully upgraded. In this branch the reward
            // labels, attribute slots and shine animators keep whatever an earlier call set.
            if (maxTp == 0 && maxXp == 0)
            {
                this.ErfahrungspunkteStatus.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_MAXED_");
                this.TrainingspunkteStatus.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_MAXED_");

                this.FlipButton.interactable = false;
                this.AufwertenButton.interactable = false;
            }
            else
            {
                // For example, 300 experience points with a maximum of 500 are shown as 300 of
                // 500.
                this.ErfahrungspunkteStatus.text = new XofYLocaVar(xp, maxXp, true).GetValue();
                this.TrainingspunkteStatus.text = new XofYLocaVar(tp, maxTp, true).GetValue();

                this.ReceiveClublevelPunkte.text = fussballspieler.NextSpielerstaerkeClublevelPunkte.ToSignWithNumberLocaVar().GetValue();

                // A reward row is hidden when its value is zero or negative, e.g. 0 freshness
                // points hides the freshness slot.
                if (fussballspieler.NextSpielerstaerkeFrischePunkte <= 0)
                {
                    this.AttributeFrischeSlot.SetActive(false);
                }
                else
                {
                    this.AttributeFrischeSlot.SetActive(true);
                    this.ReceiveFrische.text = fussballspieler.NextSpielerstaerkeFrischePunkte.ToSignWithNumberLocaVar().GetValue();
                }

                if (fussballspieler.NextSpielerstaerkeFaehigkeitsSlots <= 0)
                {
                    this.AttributeFaehigkeitsSlot.SetActive(false);
                }
                else
                {
                    this.AttributeFaehigkeitsSlot.SetActive(true);
                    this.ReceiveFaehigkeitsSlots.text = fussballspieler.NextSpielerstaerkeFaehigkeitsSlots.ToSignWithNumberLocaVar().GetValue();
                }

                this.FlipButton.interactable = true;
                this.AufwertenButton.interactable = fussballspieler.CanAufwerten;

                // The shine effects are active only while an upgrade is possible.
                foreach (var animator in this.StaerkeaufstiegShineAnimators)
                {
                    animator.gameObject.SetActive(fussballspieler.CanAufwerten);    
                }
            }

            // Every IFussballspielerCandidateConfig component on this GameObject gets the
            // candidate in both states. The button state views are refreshed last so that they see
            // the interactable values set above.
            var configs = this.GetComponents<IFussballspielerCandidateConfig>();

            foreach (var config in configs)
            {
                config.Init(fussballspieler);
            }

            this.AufwertenButtonStateView.UpdateView();
            this.FlipButtonStateView.UpdateView();
        }

        public void FlipCards()
        {
            this.FlipAnimation.FlipCards();
        }

        public void Aufwerten()
        {
            IoC.Get<IEventSystem>().Notify(FussballspielerDetailsEvent.FussballspielerAufwerten);
        }
    }
}
