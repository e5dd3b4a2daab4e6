/*
 * Runs the lootbox claim screen's input. Init shows the view, registers a TouchKit tap recognizer
 * and subscribes to ClaimLootboxSoundEvent. Taps alternate between spitting the next card when one
 * is ready and skipping the current reveal. After a skip, input stays blocked until NextCardReady
 * is called. Exit removes the recognizer, and OnDestroy unsubscribes with the same key built in
 * Init.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Presentation.Features.ClaimLootbox
{
    public class ClaimLootboxController : BaseController<ClaimLootboxView>
    {
        TKTapRecognizer tapRecognizer;
        /// <summary>
        /// True once the current card is fully shown, meaning the next tap spits a new card instead
        /// of skipping.
        /// </summary>
        private bool nextCardIsReady;
        /// <summary>
        /// Set when a skip starts and cleared only by NextCardReady; taps in between are ignored.
        /// </summary>
        private bool blockUserInput;
        /// <summary>
        /// Reset to true after every handled tap, and false only if a CardTurn sound event arrived
        /// since then. In that case SkipCard is told not to play the card-turn sound.
        /// </summary>
        private bool playCardTurnSound = true;

        public void Init(LootboxContentWrapper lootboxContent, bool isInShop)
        {
            Init();
            view.Init(lootboxContent, isInShop);
            Show();
            nextCardIsReady = false;
            RegisterTap();

            // The key combines the type name and the instance id, so OnDestroy removes exactly
            // this instance's subscription.
            IoC.Get<IPublishSubscribe>().Subscribe<ClaimLootboxSoundEvent>(GetType().Name + " "+gameObject.GetInstanceID(), result =>
            {
                if (result.ClaimLootboxSound == ClaimLootboxSounds.CardTurn)
                {
                    playCardTurnSound = false;
                }
            });
        }

        public void OnDestroy()
        {
             IoC.Get<IPublishSubscribe>().Unsubscribe<ClaimLootboxSoundEvent>(GetType().Name+ " "+gameObject.GetInstanceID());
        }

        public override void Exit(Action onExitEnded)
        {
            // The recognizer is removed before the base exit runs so that taps stop reaching the
            // view while it closes.
            TouchKit.removeGestureRecognizer(tapRecognizer);
            base.Exit(onExitEnded);
        }

        public void NextCardReady()
        {
            // Makes the next tap spit a card and releases input blocked by a skip.
            nextCardIsReady = true;
            blockUserInput = false;
        }

        private void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();

            tapRecognizer.gestureRecognizedEvent += r =>
            {
                // An ignored tap returns before the playCardTurnSound reset at the end.
                if (blockUserInput)
                {
                    return;
                }
                if (nextCardIsReady)
                {
                    view.SpitCard();
                    nextCardIsReady = false;
                }
                else
                {
                    // Trace: a tap during a reveal sets the block, skips, and marks the card
                    // ready. Further taps are dropped until NextCardReady clears the block, and
                    // the tap after that calls SpitCard.
                    blockUserInput = true;
                    view.SkipCard(playCardTurnSound);
                    nextCardIsReady = true;
                }

                playCardTurnSound = true;
            };

            TouchKit.addGestureRecognizer(tapRecognizer);
        }
    }
}
