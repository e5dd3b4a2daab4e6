/*
 * Shows at most one of two state icons over a lootbox building, based on a LootboxStateWrapper.
 * The complete icon shows when a lootbox can be claimed, the active icon while charges remain, and
 * otherwise neither.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class LootboxGebaeudeMainUiView : MonoBehaviour
    {
        public GameObject TorserieActiveGameObject;
        public GameObject TorserieCompleteGameObject;

        public void UpdateView()
        {
            TorserieActiveGameObject.SetActive(false);
            TorserieCompleteGameObject.SetActive(false);
        }

        public void UpdateCurrentTorserieStateIcon(LootboxStateWrapper lootboxStateWrapper)
        {
            // Under the daily-limit condition only the complete icon can appear; charges are not
            // checked.
            if (lootboxStateWrapper.LootboxBedingung == Shared.Enums.LootboxBedingung.TaeglichesLimit)
            {
                if (lootboxStateWrapper.CanClaimLootbox())
                {
                    TorserieActiveGameObject.SetActive(false);
                    TorserieCompleteGameObject.SetActive(true);
                }
                else
                {
                    TorserieActiveGameObject.SetActive(false);
                    TorserieCompleteGameObject.SetActive(false);
                }
            }
            else
            {
                // Claimable wins over charges. With two charges and nothing claimable the active
                // icon shows; with a claimable lootbox the complete icon shows, whatever the
                // charge count.
                if (lootboxStateWrapper.CanClaimLootbox())
                {
                    TorserieActiveGameObject.SetActive(false);
                    TorserieCompleteGameObject.SetActive(true);
                }
                else if (lootboxStateWrapper.GetAufladungen() > 0)
                {
                    TorserieActiveGameObject.SetActive(true);
                    TorserieCompleteGameObject.SetActive(false);
                }
                else
                {
                    TorserieActiveGameObject.SetActive(false);
                    TorserieCompleteGameObject.SetActive(false);
                }
            }
        }
    }
}
