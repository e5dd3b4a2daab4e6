/*
 * One goal marker on the stage bar. It shows the points needed, star sprites and an Animator state
 * that match the lootbox state, and a click publishes a lootbox event carrying its Index. Markers
 * flagged LastLootbox skip the state setup in Init. Their change comes from
 * PlayDurchbruchAnimation when the stage view's replay hits NeededPoints, and each of their state
 * animations also publishes AnimationPlayed.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalStufeZielView : MonoBehaviour
    {
        public Text NeededPointsText;
        public Button LootboxButton;
        public List<StarEntity> Stars;
        public Sprite GoldStar;
        public Sprite SilverStar;
        public GameObject InfoGO;
        public GameObject CheckmarkGo;

        public Animator LootboxZieleAnimator;

        public int Index { get; set; }
        public int NeededPoints { get; set; }
        public int CompleteAmountOfPunkte { get; set; }
        /// <summary>
        /// Marks a goal reached by the latest match. These markers publish AnimationPlayed whenever
        /// a state animation plays.
        /// </summary>
        public bool LastLootbox { get; set; }
        public LootboxStates LootboxState { get; set; }

        public void Init()
        {
            NeededPointsText.text = new IntLocaVar(NeededPoints).GetValue();
            // Clearing first keeps exactly one click handler, because Init runs again on every
            // stage view update.
            LootboxButton.onClick.RemoveAllListeners();
            LootboxButton.onClick.AddListener(LootboxClickCallback);
            gameObject.SetActive(true);

            // Markers reached by the last match keep their current sprites and Animator values
            // here.
            if (LastLootbox)
                return;

            // A state outside these three sets no Animator values and no sprites.
            switch (LootboxState)
            {
                case LootboxStates.Lootable:
                    StarColorChange(true);
                    PlayLootableAnimation();
                    break;
                case LootboxStates.Looted:
                    StarColorChange(true);
                    PlayLootedAnimation();
                    break;
                case LootboxStates.NotReached:
                    StarColorChange(false);
                    PlayGainedAnimation();
                    break;
            }

            // Resets the sort override, so the stars render in normal canvas order until
            // StarLayerOrderChange raises them.
            foreach (var star in Stars)
                star.SarCanvas.overrideSorting = false;
        }

        public void PlayDurchbruchAnimation()
        {
            // The star trigger fires first, then the breakthrough trigger sets IsLootable.
            PlayStarAnimation();
            PlayBreakthroughAnimation();
        }

        public void PlayLootedAnimation()
        {
            LootboxZieleAnimator.SetBool("InfoBadgeActive", false);
            LootboxZieleAnimator.SetBool("CheckBadgeActive", true);
            LastLootboxEvent();
        }

        private void PlayLootableAnimation()
        {
            LootboxZieleAnimator.SetBool("CheckBadgeActive", false);
            LootboxZieleAnimator.SetBool("InfoBadgeActive", false);
            LootboxZieleAnimator.SetBool("IsLootable", true);
            LastLootboxEvent();
        }

        private void PlayBreakthroughAnimation()
        {
            LootboxZieleAnimator.SetTrigger("Breakthrough");
            LootboxZieleAnimator.SetBool("IsLootable", true);
            LastLootboxEvent();
        }

        private void PlayGainedAnimation()
        {
            LootboxZieleAnimator.SetBool("CheckBadgeActive", false);
            LootboxZieleAnimator.SetBool("InfoBadgeActive", true);
            LootboxZieleAnimator.SetBool("IsLootable", false);
            LastLootboxEvent();
        }

        private void LastLootboxEvent()
        {
            // The stage view's BarFinished publishes the same event, so listeners can receive it
            // from both places.
            if (LastLootbox)
                IoC.Get<IEventSystem>().Notify(new WeltpokalEventPayload(WeltpokalEvents.AnimationPlayed));
        }

        private void PlayStarAnimation()
        {
            // The trigger name comes from the zero-based Index: 0 gives "Star1Trigger" and 2 gives
            // "Star3Trigger". The Animator needs a trigger for each marker.
            LootboxZieleAnimator.SetTrigger("Star" + (Index + 1) + "Trigger");
        }

        private void StarColorChange(bool reached)
        {
            foreach (var star in Stars)
                star.StarImage.sprite = !reached ? SilverStar : GoldStar;
        }

        private void StartLootboxPartikel(int starIndex)
        {
            // starIndex must be within Stars.
            Stars[starIndex].ParticleSystem.gameObject.SetActive(true);
        }

        private void StopLootboxPartikel()
        {
            foreach (var star in Stars)
            {
                star.ParticleSystem.Stop();
                star.ParticleSystem.gameObject.SetActive(false);
            }
        }

        private void StarLayerOrderChange(int starIndex)
        {
            // Only stars whose image is active get raised to sort order 999.
            if (!Stars[starIndex].StarImage.gameObject.activeSelf)
                return;

            Stars[starIndex].SarCanvas.overrideSorting = true;
            Stars[starIndex].SarCanvas.sortingOrder = 999;
        }

        private void LootboxAnimationEventCallback()
        {
            StarColorChange(true);
        }

        private void LootboxClickCallback()
        {
            // The int constructor sets LootboxButtonPressed and carries this marker's Index.
            var weltpokalEventPayload = new WeltpokalEventPayload(Index);

            IoC.Get<IEventSystem>().Notify(weltpokalEventPayload);
        }
    }
}
