/*
 * Builds the upgrade confirmation dialog from an AufwertenModel. It fills fixed localized labels,
 * then takes the building's name, the club-level point reward and the building level from the
 * model's wrapper. Last, it hands the same model to RewardContainer for the slot and bonus rows.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenRewardView : BaseView
    {
        public Text DialogHeader;
        public Text GebaeudeLevelLabel;
        public Text ContentUnlockedLabel;
        public Text ContentRewardLabel;
        public Text ContentConfirmationTopLabel;
        public Text ContentConfirmationBottomLabel;
        public Text OkButtonLabel;
        public Text ContentRewardCountText;
        public AufwertenRewardContainer RewardContainer;

        public void Init(AufwertenModel model)
        {
            // The building name is localized first and then placed into the "{0}" pattern through
            // a second Loca.Get call, so the header is the localized name itself.
            DialogHeader.text = Loca.Get(@"{0}", Loca.Get(model.Wrapper.Entity.Name).ToStringLocaVar());
            ContentUnlockedLabel.text = Loca.Get(@"_INTERFACE_CONTENT_ITEMGEBAEUDE_AUFWERTUNGSEFFEKT_");
            ContentRewardLabel.text = Loca.Get(@"_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_REWARD_");
            ContentConfirmationTopLabel.text = Loca.Get(@"_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_SUCCESS_");
            ContentConfirmationBottomLabel.text = Loca.Get(@"_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_SCOUTINGOFFICE_NEWOFFERNOTIFICATION_");
            OkButtonLabel.text = Loca.Get(@"_INTERFACE_BUTTON_OK_");
            // The point reward is cast to int before VorzeichenIntLocaVar formats it.
            ContentRewardCountText.text = new VorzeichenIntLocaVar((int)model.Wrapper.GetPreviousClubLevelPunktReward(),true).GetValue();
            // Shows the wrapper's PreviousGebaeudeLevel as plain text, without localization.
            GebaeudeLevelLabel.text = $"{model.Wrapper.PreviousGebaeudeLevel}";

            RewardContainer.Init(model);
        }
    }
}
