/*
 * Drives a reward item's image and button from its unlock state. UpdateView asks
 * RewardGebaeudeStufeItem for the state of one item id, plays the matching Animator trigger on the
 * on-image and rewires the button. Locked and unlocked items open the card info, while a ready
 * item claims its lootbox. It also hooks ItemUnlocked into a child LockView callback, which swaps
 * the on-image for the off-image. The on-image Animator is fetched on the first trigger call and
 * cached.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    public class UiAnimatorSwitchImageConfig : MonoBehaviour, IItemFreischaltungConfig
    {
        public Image OnImage;
        public Image OffImage;
        public Button ButtonComponent;

        private Animator onImageAnimator;

        /// <summary>
        /// The Animator on OnImage is looked up once and cached, so OnImage must carry one.
        /// </summary>
        public void ItemLock()
        {
            if (onImageAnimator == null)
            {
                onImageAnimator = OnImage.GetComponent<Animator>();
            }

            onImageAnimator.SetTrigger("Lock");
        }

        public void ItemUnlockReady()
        {
            if (onImageAnimator == null)
            {
                onImageAnimator = OnImage.GetComponent<Animator>();
            }

            onImageAnimator.SetTrigger("UnlockReady");
        }

        public void ItemUnlock()
        {
            if (onImageAnimator == null)
            {
                onImageAnimator = OnImage.GetComponent<Animator>();
            }

            onImageAnimator.SetTrigger("Unlock");
        }

        public void ItemUnlocked()
        {
            OnImage.gameObject.SetActive(false);
            OffImage.gameObject.SetActive(true);
        }

        public void ButtonRegisterOnClickShowContextMenu()
        {
            // Listeners are cleared before adding, so this replaces any claim handlers set
            // earlier. Without a TrainingsCardView the button ends up with no handler.
            ButtonComponent.onClick.RemoveAllListeners();

            var trainingsCardView = GetComponent<TrainingsCardView>();
            if (trainingsCardView != null)
            {
                ButtonComponent.onClick.AddListener(trainingsCardView.ShowCardInfo);
            }
        }

        public void ButtonRegisterOnClickClaimLootBox()
        {
            // A TrainingsCardView and a TaktikCardView on this object may both register, and then
            // one click calls both.
            ButtonComponent.onClick.RemoveAllListeners();

            var trainingsCardView = GetComponent<TrainingsCardView>();
            if (trainingsCardView != null)
            {
                ButtonComponent.onClick.AddListener(trainingsCardView.ClaimLootBox);
            }

            var taktikCardView = GetComponent<TaktikCardView>();
            if (taktikCardView != null)
            {
                ButtonComponent.onClick.AddListener(taktikCardView.ClaimLootBox);
            }
        }

        public void UpdateView(RewardGebaeudeStufeItem rewardGebaeudeStufeItem, string itemUniqueId)
        {
            var lockView = gameObject.GetComponentInChildren<LockView>();
            // Delegate equality means ItemUnlocked is skipped only when the callback is exactly
            // that single handler on this instance.
            if (lockView != null && lockView.Callback != new Action(ItemUnlocked))
            {
                lockView.Callback += ItemUnlocked;
            }
            
            // A null item gives ItemFreischaltungState.None, which matches no case and leaves the
            // animator and button unchanged.
            switch(ItemCardState(rewardGebaeudeStufeItem, itemUniqueId))
            {
                case ItemFreischaltungState.Locked:
                    ItemLock();
                    ButtonRegisterOnClickShowContextMenu();
                    break;
                case ItemFreischaltungState.ReadyToUnlock:
                    ItemUnlockReady();
                    ButtonRegisterOnClickClaimLootBox();
                    break;
                case ItemFreischaltungState.Unlocked:
                    ItemUnlocked();
                    ButtonRegisterOnClickShowContextMenu();
                    break;
            }
        }
        
        ItemFreischaltungState ItemCardState(RewardGebaeudeStufeItem rewardGebaeudeStufeItem, string itemUniqueId)
        {
            return rewardGebaeudeStufeItem?.GetState(itemUniqueId) ?? ItemFreischaltungState.None;
        }
    }
}
