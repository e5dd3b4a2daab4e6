/*
 * Builds a special offer's screen. Init clears the offers container and instantiates one card
 * prefab per reward the offer contains. It fills each card from the stored wrapper and separates
 * the cards with plus icons, then lets the view set header, timer and prices. Candidate prefabs
 * and setup actions are two lists matched by index, so their order fixes both the card order and
 * which setup runs on which card.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
    public class SpecialOfferController : BaseController<SpecialOfferView>
    {
        [Header("Prefabs Features/SpecialOffer")]
        public GameObject SpecialItemOfferLootbox; 
        public GameObject SpecialItemOfferCash;
        public GameObject SpecialItemOfferGold;
        public GameObject SpecialItemOfferFussballspieler;
        public GameObject SpecialItemPlusIcon;
        public RectTransform OffersContainer;
        
        SpecialOfferWrapper specialOfferWrapper;

        public void Init(SpecialOfferWrapper offer)
        {
            // Assigned before BuildView, because each Setup method reads this field rather than
            // taking the offer as an argument.
            specialOfferWrapper = offer;
            base.Init();
            BuildView();
            view.Init(offer);
        }

        void BuildView()
        {
            ClearChilds();

            // An entry is null when the offer lacks that reward: LootboxRef equal to string.Empty,
            // zero cash or coins, or no player. A null LootboxRef is not equal to string.Empty, so
            // it still yields a lootbox card.
            var possibleOffers = new List<GameObject>
            {
                specialOfferWrapper.Entity.LootboxRef != string.Empty ? SpecialItemOfferLootbox : null,
                specialOfferWrapper.Entity.CashAmount != 0 ? SpecialItemOfferCash : null,
                specialOfferWrapper.Entity.CoinsAmount != 0 ? SpecialItemOfferGold : null,
                specialOfferWrapper.Entity.Fussballspieler != null ? SpecialItemOfferFussballspieler : null,
            };

            // Kept in the same order as possibleOffers; the action at each index expects the
            // component of the prefab at that index.
            var setupViewActions = new List<Action<GameObject>>
            {
                SetupLootBoxOffer,
                SetupCashOffer,
                SetupGoldOffer,
                SetupFussballspielerOffer
            };

            // Becomes true once the first card is placed, so every later card gets a plus icon
            // before it; cash and player alone give cash, plus, player.
            bool firstNoPlusSignPlaced = false;
            for (int offerIndex = 0; offerIndex < possibleOffers.Count; offerIndex++)
            {
                GameObject offer = possibleOffers[offerIndex];
                if (offer == null)
                {
                    continue;
                }
                // Instantiated without a parent and set up before it is moved into the container.
                GameObject offerView = Instantiate(offer);
                var action = setupViewActions[offerIndex];
                action(offerView);

                if (firstNoPlusSignPlaced)
                {
                    // Parented before the card, so the icon sits between the previous card and
                    // this one in sibling order.
                    Instantiate(SpecialItemPlusIcon, OffersContainer, false);
                }

                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position.
                offerView.transform.SetParent(OffersContainer, false);

                firstNoPlusSignPlaced = true;
            }
        }

        void SetupLootBoxOffer(GameObject lootBoxCard)
        {
            var specialOfferView = lootBoxCard.GetComponent<SpecialItemOfferLootbox>();
            specialOfferView.Init(specialOfferWrapper);
        }

        void SetupCashOffer(GameObject cashoffer)
        {
            var view = cashoffer.GetComponent<SpecialItemOfferCash>();
            view.Init(specialOfferWrapper);

        }

        void SetupGoldOffer(GameObject goldCard)
        {
            var view = goldCard.GetComponent<SpecialItemOfferGold>();
            view.Init(specialOfferWrapper);
        }

        void SetupFussballspielerOffer(GameObject fussballCard)
        {
            var view = fussballCard.GetComponent<SpecialItemOfferFussballspieler>();
            view.Init(specialOfferWrapper);
        }

        /// <summary>
        /// Children are collected before any is destroyed; Unity defers Destroy to the end of the
        /// frame, so old cards stay in the container until then.
        /// </summary>
        private void ClearChilds()
        {
            var childA = new GameObject[OffersContainer.childCount];

            for (int i = 0; i < childA.Length; i++)
            {
                childA[i] = OffersContainer.GetChild(i).gameObject;
            }

            foreach (var child in childA)
            {
                Destroy(child);
            }
        }
    }
}
