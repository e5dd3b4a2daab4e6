/*
 * Serves world-cup user data built in memory from three counters rather than from a backend:
 * current stage, bought extra games and won games. GetUserWrapper and the private GetStufeWrapper
 * rebuild the whole user, history and stage configuration from those counters on each call, so
 * every wrapper reflects the latest purchases, reports and season ends. BeendeSaison moves to the
 * next stage and resets the per-season counters, while BuyZusatzspiel and AddSpielbericht only
 * raise counters. Reward claims and opponent requests answer at once with fixed objects.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.UIEntities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
    public class WeltpokalUserMockRepository : IWeltpokalUserRepository
    {
        /// <summary>
        /// Starts at 0, so before the first season end the stage has zero maximum games and every
        /// goal target is 0.
        /// </summary>
        private int currentStufe;
        private int gekaufteZusatzSpiele = 0;
        private int gewonneneSpiele = 0;
        private List<int> claimableBelohnungen = new List<int>();

        public WeltpokalUserMockRepository()
        {
        }

        /// <summary>
        /// Ignores lootboxIndex and invokes the callback synchronously with the same fixed
        /// currencies and items every time.
        /// </summary>
        public void ClaimWeltpokalBelohnung(Action<LootboxContent> callback, int lootboxIndex)
        {
            var content = new LootboxContent();
            content.Currencies = new Dictionary<ResourceType, int>();
            content.Currencies.Add(ResourceType.Euro, 200);
            content.Currencies.Add(ResourceType.KraftKnowHow, 4000);
            content.Items = new Dictionary<string, int>();
            content.Items.Add("_ITEM_NAME_TRAINING_16_", 5);
            content.Items.Add("_ITEM_NAME_TRAINING_14_", 2);
            callback(content);
        }

        public void BeendeSaison(Action finishedCallback)
        {
            currentStufe++;
            gekaufteZusatzSpiele = 0;
            gewonneneSpiele = 0;
            claimableBelohnungen.Clear();
            if (finishedCallback != null)
            {
                finishedCallback();
            }
        }

        public void BuyZusatzspiel(Action animationCallback)
        {
            var userWrapper = GetUserWrapper();
            // The cost comes from a wrapper built before the counter is raised, so it is read for
            // the purchase count as it stood before this buy.
            IoC.Get<IResourcesRepository>().Reduce(userWrapper.NextZusatzSpielResource, userWrapper.NextZusatzSpielKosten);
            gekaufteZusatzSpiele += 1;
            if (animationCallback != null)
            {
                animationCallback();
            }
        }

        public void AddSpielbericht(Shared.Entities.Spielbericht spielbericht)
        {
            // Every report counts as a win whatever its content, which adds one 3:0 entry to the
            // generated history.
            this.gewonneneSpiele += 1;
        }

        public WeltpokalUserWrapper GetUserWrapper()
        {
            var user = new WeltpokalUser();
            var stufeWrapper = GetStufeWrapper();
            user.AnzahlGekaufteZusatzSpiele = gekaufteZusatzSpiele;
            user.HoechsteStufeAchieved = 3;
            user.WeltpokalStufeId = currentStufe;
            user.WeltpokalHistory = new WeltpokalHistory();
            user.WeltpokalHistory.Entries = new List<WeltpokalHistoryEntry>();

            // This is the number of draw entries and of loss entries. For example, stage 1 has 20
            // maximum games, giving 20 / 2 - 1 = 9 of each. At stage 0 the value is -1 and both
            // loops below are skipped.
            int gegnerischeTore = stufeWrapper.Entity.AnzahlMaxSpiele / 2 - 1;
            for (int i = 0; i < gewonneneSpiele; i++)
            {
                var historyEntry = new WeltpokalHistoryEntry();
                historyEntry.AuswaertsTore = 0;
                historyEntry.HeimTore = 3;
                historyEntry.SpielberichtId = Guid.NewGuid();
                user.WeltpokalHistory.Entries.Add(historyEntry);
            }

            // Draws are 3:3 and the losses below are 0 home goals to 3 away, with fresh random
            // report ids on each call.
            for (int i = 0; i < gegnerischeTore; i++)
            {
                var historyEntry = new WeltpokalHistoryEntry();
                historyEntry.AuswaertsTore = 3;
                historyEntry.HeimTore = 3;
                historyEntry.SpielberichtId = Guid.NewGuid();
                user.WeltpokalHistory.Entries.Add(historyEntry);
            }

            for (int i = 0; i < gegnerischeTore; i++)
            {
                var historyEntry = new WeltpokalHistoryEntry();
                historyEntry.AuswaertsTore = 3;
                historyEntry.HeimTore = 0;
                historyEntry.SpielberichtId = Guid.NewGuid();
                user.WeltpokalHistory.Entries.Add(historyEntry);
            }

            // The user shares this list instance, so when BeendeSaison clears it, it is also
            // emptied on users handed out earlier.
            user.ClaimableWeltpokalBelohnungen = claimableBelohnungen;

            return new WeltpokalUserWrapper(user, stufeWrapper, IoC.Get<IDataPackageRepository>().GetWeltpokalKonfiguration());
        }

        public void GetGegenspieler(Action<WeltpokalGegenspieler> callback)
        {
            callback(new WeltpokalGegenspieler());
        }

        public void SetAnimationPlayedAfterGamestart(bool played)
        {
            // do nothing
        }

        public bool GetLootboxAnimationPlayedAfterGamestart()
        {
            return false;
        }

        public bool GetBarAnimationPlayedAfterGamestart()
        {
            return false;
        }

        public void SetCache(WeltpokalUser user)
        {

        }

        private WeltpokalStufeWrapper GetStufeWrapper()
        {
            var stufe = new WeltpokalStufe();
            // Maximum games grow by 20 per stage, for example 40 at stage 2.
            stufe.AnzahlMaxSpiele = currentStufe * 20;
            stufe.MatchMaking = new WeltpokalStufeMatchmaking();
            stufe.StufeId = currentStufe;
            stufe.SpielKonfiguration = new SpielKonfiguration();
            stufe.SpielKonfiguration.CashProSpiel = 1500;
            stufe.SpielKonfiguration.FrischeKosten = 1;
            stufe.SpielKonfiguration.XpProSpiel = 10;

            stufe.WeltpokalZiele = new WeltpokalZiele();
            stufe.WeltpokalZiele.Ziele = new List<WeltpokalZiel>() {
                new WeltpokalZiel(),
                new WeltpokalZiel(),
                new WeltpokalZiel()
            };
            // Goal thresholds are the points for a quarter, a half and all of the maximum games at
            // 3 points each. At stage 1 (20 games) that is 20 / 4 * 3 = 15, then 30 and 60, and
            // only the last goal carries the promotion effect.
            for (int i = 0; i < stufe.WeltpokalZiele.Ziele.Count; i++)
            {
                var ziel = stufe.WeltpokalZiele.Ziele[i];
                ziel.Effekte = new List<WeltpokalEffekt>();
                if (i == 0)
                {
                    ziel.AnzahlPunkte = stufe.AnzahlMaxSpiele / 4 * 3;
                }
                if (i == 1)
                {
                    ziel.AnzahlPunkte = stufe.AnzahlMaxSpiele / 2 * 3;
                }
                if (i == 2)
                {
                    ziel.AnzahlPunkte = stufe.AnzahlMaxSpiele * 3;
                    var effekt = new WeltpokalEffekt();
                    effekt.Type = WeltpokelEffektTyp.Aufstieg;
                    ziel.Effekte.Add(effekt);
                }
                ziel.BelohnungLootboxRef = "LootboxRef_8";
            }

            stufe.WeltpokalZusatzspiele = new WeltpokalZusatzspiele();
            stufe.WeltpokalZusatzspiele.Zusatzspiele = new List<WeltpokalZusatzspiel>();
            // Five extra games are created, costing 2 to 6 Euro, one more for each.
            for (int i = 0; i < 5; i++)
            {
                var zusatzspiel = new WeltpokalZusatzspiel();
                zusatzspiel.Kosten = new Resource(ResourceType.Euro, i + 2);
                stufe.WeltpokalZusatzspiele.Zusatzspiele.Add(zusatzspiel);
            }

            return new WeltpokalStufeWrapper(stufe);
        }
    }
}
