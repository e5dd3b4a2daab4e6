/*
 * Fills the reward part of the upgrade confirmation with localized labels and shows or hides the
 * new-slot and strength-bonus rows according to their values in the model.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;
using Platform_ILoca = Evmefen.Prilaza.Platform.Loca.ILoca;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenRewardContainer : MonoBehaviour
    {
        public Text RewardNewSlotLabel;
        public Text RewardSlotCountText;
        public Text RewardUpgradeStrengthLabel;
        public GameObject MaxStaerkeBonusContainer;
        public GameObject NewSlotsContainer;

        /// <summary>
        /// Resolved from the IoC container on every access rather than cached.
        /// </summary>
        public Platform_ILoca Loca => IoC.Get<Platform_ILoca>();

        public void Init(AufwertenModel model)
        {
            RewardNewSlotLabel.text = Loca.Get(@"_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_SCOUTINGOFFICE_PLAYERSLOT_");
            RewardUpgradeStrengthLabel.text = Loca.Get(@"_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_SCOUTINGOFFICE_PLAYERSTRENGTH_");
            // Each row is shown only for a positive value. A NewPlayerSlots value of 2 shows the
            // slot row, with the count formatted through VorzeichenIntLocaVar, while 0 or less
            // hides it; the strength row follows MaxStaerkeBonus the same way. Labels are filled
            // even for rows that end up hidden.
            var slotcount = model.NewPlayerSlots;
            var scoutingOfficeBonusState = model.MaxStaerkeBonus > 0;
            RewardSlotCountText.text = new VorzeichenIntLocaVar(model.NewPlayerSlots, true).GetValue();
            MaxStaerkeBonusContainer.SetActive(scoutingOfficeBonusState);
            NewSlotsContainer.SetActive(slotcount > 0);
        }
    }
}
