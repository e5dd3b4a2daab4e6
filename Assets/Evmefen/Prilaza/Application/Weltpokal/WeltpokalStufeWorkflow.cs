/*
 * Drives the cup-stage tab, which reacts to reward-lootbox presses, extra-game purchases and an
 * animation flag. SetupData must run before IsHandled, because it loads the user wrapper, copies
 * the after-game-start animation flags onto it and decides whether the next extra game is
 * affordable, and IsHandled reads both results. A lootbox press either claims the reward through
 * the repository and opens a claim workflow in the callback, or shows a tooltip with card counts
 * by rarity. The buy event leads to a flyup text, a purchase with animation, or the in-game shop.
 */
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using System;
using System.Linq;
using UnityEngine;

namespace Evmefen.Prilaza.Application.Weltpokal
{
    public class WeltpokalStufeWorkflow : TabItemWorkflow<WeltpokalStufeController>, IListenerEventPayload<WeltpokalEventPayload>
    {
        private WeltpokalUserWrapper userWrapper;
        /// <summary>
        /// Set only in SetupData, and stays false whenever the maximum number of extra games has
        /// already been bought.
        /// </summary>
        private bool hasEnoughResourcesForZusatzspiel;

        /// <summary>
        /// Resolved from IoC on every access rather than kept in a field.
        /// </summary>
        private IWeltpokalUserRepository WeltpokalUserRepository
        {
            get
            {
                return IoC.Get<IWeltpokalUserRepository>();
            }
        }

        public WeltpokalStufeWorkflow(Guid parentWorkflowId) : base(parentWorkflowId)
        {
        }

        /// <summary>
        /// Unknown events return false, and so do the flyup and purchase paths of the buy event;
        /// the lootbox and animation events always return true.
        /// </summary>
        public bool IsHandled(WeltpokalEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case WeltpokalEvents.LootboxButtonPressed:
                    // LootboxIndex picks the goal here and later serves as the claim key and the
                    // tooltip index.
                    WeltpokalZiel belohnung = userWrapper.GetZiel(eventPayload.LootboxIndex);
                    var lootboxRef = belohnung.BelohnungLootboxRef;

                    var lootbox = IoC.Get<IDataPackageRepository>().GetLootboxByRef(lootboxRef);

                    // An undefined lootbox is logged and still reported as handled, so neither a
                    // claim nor a tooltip happens.
                    if (lootbox == null)
                    {
                        Debug.LogError("Eine Lootbox ist nicht definiert, WeltpokalZiel '" + belohnung + "'");
                        return true;
                    }

                    // Set before the branch, so the tooltip path updates the tracking property as
                    // well.
                    LootboxTrackingProperties.Lootbox = lootbox;

                    // A claim needs both enough points and the index in the claimable list. For
                    // example, a goal needing 50 points with 30 collected falls through to the
                    // tooltip.
                    if (belohnung.AnzahlPunkte <= userWrapper.CompleteAmountOfPunkte && userWrapper.Entity.ClaimableWeltpokalBelohnungen.Contains(eventPayload.LootboxIndex))
                    {
                        // A null content result ends the callback, so no claim workflow opens and
                        // the trigger is not updated.
                        WeltpokalUserRepository.ClaimWeltpokalBelohnung((lootboxContent) =>
                        {
                            if (lootboxContent == null)
                            {
                                return;
                            }

                            var builder = new LootboxContentBuilder();
                            builder.Lootbox = lootbox;
                            builder.LootboxContent = lootboxContent;

                            var lootboxState = LootboxContentWrapper.CreateInstance(builder);

                            var workflow = new ClaimLootboxWorkflow(lootboxState, false);
                            workflow.Init();

                            Controller.UpdateLootboxTrigger(eventPayload.LootboxIndex);
                        }, eventPayload.LootboxIndex);

                        return true;
                    }
                    else
                    {
                        // A fresh, empty LootboxState paired with the definition supplies the
                        // per-rarity card amounts that the tooltip summarises.
                        var cardAmounts = new LootboxStateWrapper(new LootboxState(), lootbox).GetCardAmounts(1);

                        var data = new LootboxToolTipData();
                        data.HeaderString = IoC.Get<Platform.Loca.ILoca>().Get(lootbox.Name);
                        data.TotalAmount = cardAmounts.Sum(x => x.Value);
                        data.RareAmount = cardAmounts[Raritaetsstufe.Selten];
                        // Legendary cards are counted as epic, so 2 epic plus 1 legendary shows 3.
                        data.EpicAmount = cardAmounts[Raritaetsstufe.Episch] + cardAmounts[Raritaetsstufe.Legendaer];
                        data.Effekte = belohnung.Effekte;
                        data.LootboxIndex = eventPayload.LootboxIndex;

                        Controller.ShowToolTip(data);
                        return true;
                    }
                case WeltpokalEvents.BuyZusatzspielPressed:

                    // The purchase-possible check comes first, so the flyup shows even when
                    // resources would suffice.
                    if (!userWrapper.IsZusatzspielKaufMoeglich())
                    {
                        Controller.SetFlyupText();
                    }
                    else if (this.hasEnoughResourcesForZusatzspiel)
                    {
                        BuyZusatzSpiel(Controller.SetUpAnimationZusatzspiel);
                    }
                    else
                    {
                        // Not enough resources opens the shop instead of buying, and this path
                        // reports the event as handled.
                        IngameShopWorkflow iaw = new IngameShopWorkflow();
                        iaw.Init();
                        return true;
                    }
                    return false;
                case WeltpokalEvents.AnimationPlayed:
                    IoC.Get<IWeltpokalUserRepository>().SetAnimationPlayedAfterGamestart(true);
                    return true;
            }

            return false;
        }

        protected override void SetupData()
        {
            base.SetupData();
            userWrapper = IoC.Get<IWeltpokalUserRepository>().GetUserWrapper();

            userWrapper.AnimationLootboxPlayableAfterGameStart = IoC.Get<IWeltpokalUserRepository>().GetLootboxAnimationPlayedAfterGamestart();
            userWrapper.AnimationBarPlayableAfterGameStart = IoC.Get<IWeltpokalUserRepository>().GetBarAnimationPlayedAfterGamestart();
            Controller.UserWrapper = userWrapper;

            hasEnoughResourcesForZusatzspiel = false;

            // Once the maximum is bought, no resource lookup is made and the controller receives
            // false.
            if (userWrapper.MaxZusatzSpieleGekauft == false)
            {
                hasEnoughResourcesForZusatzspiel = IoC.Get<IResourcesRepository>().HasEnough(userWrapper.NextZusatzSpielResource, userWrapper.NextZusatzSpielKosten);
            }

            Controller.HasEnoughResource = this.hasEnoughResourcesForZusatzspiel;
        }

        /// <summary>
        /// Marks this workflow busy before handing the animation callback to the repository
        /// purchase.
        /// </summary>
        private void BuyZusatzSpiel(Action animationCallback)
        {
            IoC.Get<IBusyNotifier>().SetToBusy(this);
            IoC.Get<IWeltpokalUserRepository>().BuyZusatzspiel(animationCallback);
        }
    }
}
