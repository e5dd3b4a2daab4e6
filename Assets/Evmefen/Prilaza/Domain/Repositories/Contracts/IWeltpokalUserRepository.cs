/*
 * Contract seeded from WeltpokalUser that returns it wrapped, claims LootboxContent, ends a season
 * and buys a Zusatzspiel through callbacks. It also records Spielbericht entries and keeps
 * animation flags.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.UIEntities;
using System;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IWeltpokalUserRepository
    {
        void SetCache(WeltpokalUser user);
        WeltpokalUserWrapper GetUserWrapper();

        /// <summary>
        /// Here the callback comes before the int lootboxIndex, the reverse of the callback-last
        /// order used elsewhere.
        /// </summary>
        void ClaimWeltpokalBelohnung(Action<LootboxContent> callback, int lootboxIndex);

        void BeendeSaison(Action finishedCallback);

        void BuyZusatzspiel(Action animationCallback);

        void SetAnimationPlayedAfterGamestart(bool played);
        bool GetBarAnimationPlayedAfterGamestart();
        bool GetLootboxAnimationPlayedAfterGamestart();

        void AddSpielbericht(Spielbericht spielbericht);
    }
}
