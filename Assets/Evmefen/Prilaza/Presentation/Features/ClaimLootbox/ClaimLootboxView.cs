/*
 * Plays the lootbox opening by firing animator triggers and stepping through the content in the
 * order set by UpdateMode: the Euro amount if present, then PrilazaCoins if present, then item
 * cards one by one. itemCount holds how many entries remain; it starts at AllItemCount and drops
 * once per resource step and once per card pulled. The fields mode, itemCount and nextEntry are
 * shared by the public step methods. SpitCard and SkipCard close the screen once the count is
 * exhausted.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ClaimLootbox
{
    public class ClaimLootboxView : BaseView
    {
        public ClaimLootboxCardView OtherCard;
        public TrainingsCardView TrainingCard;
        public TaktikCardView TaktikCard;
        public Text LootboxName;
        public Text LootboxItemCount;
        public Image TypAndRaritaetBg;
        public Text TypAndRaritaetLabel;
        public GameObject PaperShine;
        public GameObject PaperImage;
        public Text CardItemCount;
        public ParticleSystem PaperParticleSystem;

        public Image HiddenCardBorder;
        public Sprite NormalFaehigkeitBorderSprite;
        public Sprite RareFaehigkeitBorderSprite;
        public Image HiddenCardBackground;

        public Image ScreenBg;
        public ParticleSystem ParticleSystem;
        public GameObject CoinPile;
        public GameObject CoinPileShadow;
        public GameObject CashPile;
        public GameObject CashPileShadow;

        public GameObject ResourcePanel;
        public GameObject CoinIcon;
        public GameObject CashIcon;
        public Text ResourceAmount;

        public GameObject CashParticles;
        public GameObject CoinParticles;
        public GameObject CashAttractor;
        public GameObject CoinAttractor;

        Animator animator;
        LootboxContentWrapper content;
        /// <summary>
        /// Decremented by SetupCard for a resource step and by GetNextItem for a card. In
        /// GetNextItem the decremented value is also the content index, so cards are taken from the
        /// highest index down.
        /// </summary>
        int itemCount;
        /// <summary>
        /// The card being revealed; it is pulled by ShowNextCard, or by SetupCard if no card has
        /// been pulled yet.
        /// </summary>
        LootboxContentEntry nextEntry;
        /// <summary>
        /// Reset to None by Init and advanced only by UpdateMode.
        /// </summary>
        ClaimLootboxMode mode;
        public void Init(LootboxContentWrapper content, bool isInShop)
        {
            PreventTransition = false;
            this.content = content;
            LootboxName.text = IoC.Get<ILoca>().Get(this.content.Lootbox.Name);

            animator = GetComponent<Animator>();
            animator.SetTrigger("ShowLootbox");
            itemCount = content.AllItemCount;
            // The paper label starts one below the total count.
            LootboxItemCount.text = (itemCount - 1).ToString();
            TrainingCard.gameObject.SetActive(false);
            OtherCard.gameObject.SetActive(false);
            TaktikCard.gameObject.SetActive(false);
            mode = ClaimLootboxMode.None;
            if (isInShop)
            {
                // Only the shop gets this near-opaque black background; otherwise the background
                // keeps its existing color.
                ScreenBg.color = new Color(0,0,0,0.95f);
            }
        }

        public void NextCardReadyEvent()
        {
            // NextCardReady is notified first; then either the currency amount for the current
            // resource step or, in every other mode, the type and rarity strip is shown.
            EventSystem.Notify(ClaimLootboxEvents.NextCardReady);
            if (mode == ClaimLootboxMode.Cash)
            {
                ResourcePanel.SetActive(true);
                CoinIcon.SetActive(false);
                CashIcon.SetActive(true);
                // The direct dictionary lookup matches UpdateMode, which chooses Cash only when
                // the Euro key exists; the same holds for Coin below.
                ResourceAmount.text = content.Entity.Currencies[ResourceType.Euro].ToString();
            }
            else if (mode == ClaimLootboxMode.Coin)
            {
                ResourcePanel.SetActive(true);
                CoinIcon.SetActive(true);
                CashIcon.SetActive(false);
                ResourceAmount.text = content.Entity.Currencies[ResourceType.PrilazaCoins].ToString();
            }
            else
            {
                ResourcePanel.SetActive(false);
                ShowTypeAndRarity();
            }
        }

        public void SpitCard()
        {
            // Once nothing remains, the screen closes instead of firing another trigger. The
            // animator is disabled first so that its state machine stops before Close.
            if (itemCount <= 0)
            {
                animator.enabled = false;
                Close();
                return;
            }
            animator.SetTrigger("SpitCard");
        }

        public void SkipCard(bool playSound)
        {
            // Before the first step there is nothing to set up, so the skip is ignored.
            if (mode == ClaimLootboxMode.None)
            {
                return;
            }
            if (playSound)
            {
                GetComponent<PlaySoundOnce>().PlayCardTurn();
            }
            // The card or pile is set up, the animator jumps to the end with Skip or SkipResource,
            // and NextCardReadyEvent is raised directly so the skipped step counts as finished.
            SetupCard();
            animator.SetTrigger(mode == ClaimLootboxMode.Card ? "Skip" : "SkipResource");
            NextCardReadyEvent();
        }

        public void ShowNextCard()
        {
            // The mode is advanced before anything else so that the particles and the trigger
            // match the new step; all piles, the resource panel and the type strip are then
            // cleared from the previous step.
            UpdateMode();
            SpawnParticles();
            CoinPile.SetActive(false);
            CoinPileShadow.SetActive(false);
            CashPile.SetActive(false);
            CashPileShadow.SetActive(false);
            ResourcePanel.SetActive(false);
            TypAndRaritaetBg.gameObject.SetActive(false);

            if (mode != ClaimLootboxMode.Card)
            {
                animator.SetTrigger("ShowNextResource");
            }
            else
            {
                // Only card steps pull an entry here, and pulling it decrements itemCount.
                nextEntry = GetNextItem();
                animator.SetTrigger("ShowNextCard");
            }

            animator.SetTrigger("FadeInParticlesAndShine");
        }

        public void UpdatePaperLabel()
        {
            // Unlike Init, this shows itemCount without subtracting one.
            LootboxItemCount.text = itemCount.ToString();
        }

        public void UpdatePaperShine()
        {
            // The paper shine, image and particles go away only when exactly one entry remains.
            if (itemCount == 1)
            {
                PaperShine.SetActive(false);
                PaperImage.SetActive(false);
                PaperParticleSystem.Stop();
            }
        }

        public void SetupCard()
        {
            if (mode != ClaimLootboxMode.Card)
            {

                // A resource step uses up one entry, turns the rarity particles off, shows the
                // pile for its currency and returns before any card setup.
                itemCount--;
                ParticleSystem.gameObject.SetActive(false);
                if (mode == ClaimLootboxMode.Cash)
                {
                    CashPile.SetActive(true);
                    CashPileShadow.SetActive(true);
                }

                else if (mode == ClaimLootboxMode.Coin)
                {
                    CoinPile.SetActive(true);
                    CoinPileShadow.SetActive(true);
                }
                return;
            }

            // In card mode, a count below zero closes the screen instead of setting up a card.
            if (itemCount < 0)
            {
                animator.enabled = false;
                Close();
                return;
            }

            // Only the first card can reach this point without an entry; later steps reuse the
            // entry ShowNextCard pulled.
            if (nextEntry == null)
            {
                nextEntry = GetNextItem();
            }

            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(nextEntry.Item.Raritaetsstufe, true);
            // The hidden card uses the rarity color fully opaque, while ShowTypeAndRarity uses the
            // same color at 0.5 alpha.
            color.a = 1;
            HiddenCardBorder.color = color;
            HiddenCardBackground.color = color;
            var isRareCard = nextEntry.Item.Raritaetsstufe == Raritaetsstufe.Episch ||
                             nextEntry.Item.Raritaetsstufe == Raritaetsstufe.Legendaer;
            HiddenCardBorder.sprite = isRareCard
                ? RareFaehigkeitBorderSprite
                : NormalFaehigkeitBorderSprite;

            if (ParticleSystem != null)
            {
                var main = ParticleSystem.main;
                main.startColor = color;
                // Gewoehnlich and Normal cards get no particles; every other rarity gets particles
                // tinted with the card color.
                if (nextEntry.Item.Raritaetsstufe == Raritaetsstufe.Gewoehnlich ||
                    nextEntry.Item.Raritaetsstufe == Raritaetsstufe.Normal)
                {
                    ParticleSystem.gameObject.SetActive(false);
                }
                else
                {
                    ParticleSystem.gameObject.SetActive(true);
                }
            }

            // All three card views are hidden, then one is enabled: tactic types and Spezialaktion
            // use TaktikCard, TrainingsItem uses TrainingCard, and any other type uses OtherCard.
            OtherCard.gameObject.SetActive(false);
            TrainingCard.gameObject.SetActive(false);
            TaktikCard.gameObject.SetActive(false);
            switch (nextEntry.Item.Type)
            {
                case EntityType.TaktikItemOffensiv:
                case EntityType.TaktikItemDefensiv:
                case EntityType.Spezialaktion:
                    TaktikCard.gameObject.SetActive(true);
                    TaktikCard.Init(nextEntry.TaktikItemWrapper);
                    break;
                case EntityType.TrainingsItem:
                    TrainingCard.gameObject.SetActive(true);
                    TrainingCard.Init(nextEntry.TrainingsitemWrapper, false);
                    break;
                default:
                    OtherCard.gameObject.SetActive(true);
                    OtherCard.Init(nextEntry.Item);
                    break;
            }

            // The badge shows the amount stored in content.Entity.Items under the item's UniqueId.
            CardItemCount.text = content.Entity.Items[nextEntry.Item.UniqueId].ToItemCountBadgeVar().GetValue();
        }

        private void SpawnParticles()
        {
            // Each particle and attractor pair is active only in its own mode, so card mode turns
            // all four off.
            CashParticles.SetActive(mode == ClaimLootboxMode.Cash);
            CashAttractor.gameObject.SetActive(mode == ClaimLootboxMode.Cash);
            CoinParticles.SetActive(mode == ClaimLootboxMode.Coin);
            CoinAttractor.gameObject.SetActive(mode == ClaimLootboxMode.Coin);
        }

        /// <summary>
        /// Advances mode: from None it goes to Cash if there is a Euro entry, else to Coin if there
        /// are coins, else to Card; from Cash it goes to Coin if there are coins, else to Card;
        /// from Coin it goes to Card; Card stays Card. With both currencies the steps run Cash,
        /// Coin, Card, Card and so on.
        /// </summary>
        private void UpdateMode()
        {
            if (mode == ClaimLootboxMode.None)
            {
                if (content.Entity.Currencies.ContainsKey(ResourceType.Euro))
                {
                    mode = ClaimLootboxMode.Cash;
                }

                else if (content.Entity.Currencies.ContainsKey(ResourceType.PrilazaCoins))
                {
                    mode = ClaimLootboxMode.Coin;
                }

                else
                {
                    mode = ClaimLootboxMode.Card;
                }
            }

            else if (mode == ClaimLootboxMode.Cash)
            {
                if (content.Entity.Currencies.ContainsKey(ResourceType.PrilazaCoins))
                {
                    mode = ClaimLootboxMode.Coin;
                }

                else
                {
                    mode = ClaimLootboxMode.Card;
                }
            }

            else if (mode == ClaimLootboxMode.Coin)
            {
                mode = ClaimLootboxMode.Card;
            }
        }

        private LootboxContentEntry GetNextItem()
        {
            // Pre-decrement: with itemCount 3, this fetches entry 2 and leaves the count at 2.
            return content.GetLootBoxItem(--itemCount);
        }

        private void ShowTypeAndRarity()
        {
            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(nextEntry.Item.Raritaetsstufe, true);
            color.a = 0.5f;
            TypAndRaritaetBg.color = color;
            // Only the four named training item types get a label; every other item, including
            // other training types, hides the strip.
            if (nextEntry.Item is TrainingsItem item)
            {
                if (item.Typ == TrainingsitemTyp.Standardtraining)
                {
                    TypAndRaritaetLabel.text = new TrainingsItemStandardTrainingInfoToLocaVar(item).GetValue();
                    TypAndRaritaetBg.gameObject.SetActive(true);
                }
                else if (item.Typ == TrainingsitemTyp.Erholung)
                {
                    TypAndRaritaetLabel.text = new TrainingsItemErholungInfoToLocaVar(item).GetValue();
                    TypAndRaritaetBg.gameObject.SetActive(true);
                }
                else if (item.Typ == TrainingsitemTyp.Faehigkeitstraining)
                {
                    TypAndRaritaetLabel.text = new TrainingsItemFaehigkeitInfoToLocaVar(item) .GetValue();
                    TypAndRaritaetBg.gameObject.SetActive(true);
                }
                else if (item.Typ == TrainingsitemTyp.Konditionstraining)
                {
                    TypAndRaritaetLabel.text = new TrainingsItemKonditionInfoToLocaVar(item).GetValue();
                    TypAndRaritaetBg.gameObject.SetActive(true);
                }
                else
                {
                    TypAndRaritaetBg.gameObject.SetActive(false);
                }
            }
            else
            {
                TypAndRaritaetBg.gameObject.SetActive(false);
            }
        }
    }
}
