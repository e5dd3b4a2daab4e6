/*
 * Unit tests for three domain wrappers: GebaeudeWrapper's upgrade costs, requirements and states;
 * LootboxContentWrapper and BuildMenuEntryWrapper; and WeltpokalUserWrapper's points, goals and
 * season end. The first two tests clear the static IoC and register a singleton repository made by
 * Fake<T>, which answers every interface call through one lambda. The tests then change the
 * entities and instances the wrappers were built from and query the same wrapper again. So they
 * check that the wrappers read that state on each call.
 */
namespace Prilaza.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Evmefen.Prilaza.Domain.Builder;
    using Evmefen.Prilaza.Application.Weltpokal;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Entities.Weltpokal;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Presentation.Features.Weltpokal;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Entities.Weltpokal;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.Extensions;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.UIEntities;
    using Xunit;
    using LootboxStates = Evmefen.Prilaza.Presentation.Features.Weltpokal.LootboxStates;

    public class DomainEntityTests
    {
        // an interface answered by one function of (method name, arguments); other calls answer the default value
        public class Fake<T> : DispatchProxy
        {
            /// <summary>
            /// Set by Of after creation, because DispatchProxy.Create builds the proxy through a
            /// parameterless constructor and can take no arguments.
            /// </summary>
            public Func<string, object[], object> Answer;
            public static T Of(Func<string, object[], object> answer)
            {
                // DispatchProxy makes a runtime type that implements the interface T and derives
                // from Fake<T>. The cast through object is needed because the compiler does not
                // know that T's proxy is a Fake<T>.
                var proxy = Create<T, Fake<T>>();
                ((Fake<T>)(object)proxy).Answer = answer;
                return proxy;
            }
            protected override object Invoke(MethodInfo method, object[] args)
            {
                var result = Answer(method.Name, args);
                // A null answer becomes the return type's default, since a null cannot be returned
                // for an int or enum. Void is excluded because Activator cannot create it. For
                // example, the lootbox test's fake answers only GetItem, so every other call on it
                // gives null or zero.
                return result ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
            }
        }

        /// <summary>
        /// Builds one upgrade stage with a club-level prerequisite, a Euro cost, no item costs, a
        /// fame reward and a build time. The minutes go in EntityTimeSpan's third slot, which the
        /// first test reads back as 30 minutes.
        /// </summary>
        private static GebaeudeAufwertungEntry Stufe(int kosten, int clublevel, int punkte, int minuten)
        {
            return new GebaeudeAufwertungEntry { VorbedinungTyp = GebaeudeAufwertenVorbedinungTyp.Clublevel, VorbedinungClublevel = clublevel, KostenResource = new Resource(ResourceType.Euro, kosten),
                KostenItems = new Dictionary<string, int>(), BelohungClublevelPunkte = punkte, Bauzeit = new EntityTimeSpan(0, 0, minuten, 0) };
        }

        [Fact]
        public void GebaeudeWrapper_UpgradeRequirementCostAndBuildTimeComeFromTheNextStufe_AndTheRenovationAndConstructionStates()
        {
            IoC.Clear();
            // The club holds 500 Euro and zero of every other resource, which is what the cash
            // checks below compare against.
            IoC.Set(() => Fake<IResourcesRepository>.Of((m, a) => (ResourceType)a[0] == ResourceType.Euro ? 500 : 0), IoCLifespan.Singleton);
            var gebaeude = new TrainingsGebaeude { Id = 1, Bauzeit = new EntityTimeSpan(0, 1, 0, 0) };
            // The list index follows the level. Index 1 is the stage reached from level 1: it
            // costs 400, needs club level 3, rewards 20 and takes 30 minutes.
            gebaeude.GebaeudeStufen = new List<GebaeudeAufwertungEntry> { Stufe(100, 1, 10, 0), Stufe(400, 3, 20, 30), Stufe(900, 5, 40, 60) };
            var lager = new GebaeudeInstance { UniqueId = "Lager", GebaeudeStufe = 1 };
            gebaeude.GebaeudeStufen[2].VorbedinungTyp = GebaeudeAufwertenVorbedinungTyp.Gebaeude;
            gebaeude.GebaeudeStufen[2].VorbedinungGebaeude = new GebaeudeStufe { UniqueId = "Lager", Stufe = 2 };
            // Instance 7 is tied to the building by its UniqueId. Its start two hours ago lets the
            // construction-site check below find the build time already passed.
            var instances = new Dictionary<long, GebaeudeInstance> { { 7, new GebaeudeInstance { UniqueId = gebaeude.UniqueId, GebaeudeStufe = 1, StartBauzeit = DateTime.UtcNow.AddHours(-2) } }, { 8, lager } };
            // The 2 is the club level that IsClubLevelRequirementMet compares with, as the
            // assertion further down shows.
            var wrapper = new GebaeudeWrapper(gebaeude, 7, instances, 0, 0, new List<Gebaeude> { gebaeude }, 2, false);
            Assert.True(wrapper.IsFreigeschaltet());
            Assert.Same(gebaeude.GebaeudeStufen[1], wrapper.GetAufwertungRequirement());
            Assert.True(wrapper.GetRequiredResourceForAufwertung().Value == 400 && wrapper.GetClublevelPunktReward() == 20 && wrapper.GetAufwertungBauzeit() == TimeSpan.FromMinutes(30));
            Assert.True(wrapper.HasEnoughCashForAufwertung());
            Assert.False(wrapper.IsClubLevelRequirementMet()); // needs level 3, club has 2
            Assert.False(wrapper.IsBaustelleClaimable());
            Assert.Equal(GeneralGebaeudeState.Builded, wrapper.GeneralGebaeudeState);
            // after the upgrade the wrapper keeps the level it was made with
            instances[7].GebaeudeStufe = 2;
            Assert.True(wrapper.PreviousGebaeudeLevel == 1 && wrapper.GetPreviousClubLevelPunktReward() == 20);
            // At level 2 the wrapper reads index 2, whose 900 cost exceeds the 500 held.
            Assert.False(wrapper.HasEnoughCashForAufwertung()); // 900 > 500
            Assert.False(wrapper.IsBuildingRequirementMet()); // Lager needs Stufe 2
            // lager is the same object stored in the dictionary, so the wrapper sees the new level
            // without being rebuilt.
            lager.GebaeudeStufe = 2;
            Assert.True(wrapper.IsBuildingRequirementMet());
            // level 0 must be renovated; a construction site is claimable once its build time has passed
            instances[7].GebaeudeStufe = 0;
            Assert.Equal(GeneralGebaeudeState.Renovierbar, wrapper.GeneralGebaeudeState);
            instances[7].GebaeudeStufe = 1; instances[7].IsBaustelle = true;
            Assert.True(wrapper.IsBaustelleClaimable());
            instances[7].StartBauzeit = DateTime.UtcNow.AddMinutes(-30);
            Assert.True(wrapper.IsGebaeudeUnderConstruction);
            // After 30 of 60 build minutes the remaining time is 30. The range allows for the
            // clock moving between the two lines.
            Assert.InRange(wrapper.GetRemainingBauzeit().TotalMinutes, 29, 30);
            Assert.Equal(GeneralGebaeudeState.OnBuilding, wrapper.GeneralGebaeudeState);
        }

        [Fact]
        public void LootboxContentBuilder_WrapsEachItemOfTheDataPackage_RarestFirst_AndBuildMenuEntryStates()
        {
            IoC.Clear();
            var items = new Dictionary<string, Item> { { "a", new Spielsystem { Raritaetsstufe = Raritaetsstufe.Normal } },
                { "b", new Spielsystem { Raritaetsstufe = Raritaetsstufe.Legendaer } }, { "c", new Spielsystem { Raritaetsstufe = Raritaetsstufe.Selten } } };
            // Items are looked up by their key. Every other repository call answers null, which
            // the proxy turns into a default value.
            IoC.Set(() => Fake<IDataPackageRepository>.Of((m, a) => m == "GetItem" ? items[(string)a[0]] : null), IoCLifespan.Singleton);
            var content = new LootboxContent { Items = { { "a", 1 }, { "b", 2 }, { "c", 1 } }, Currencies = { { ResourceType.Euro, 50 } } };
            var wrapper = LootboxContentWrapper.CreateInstance(new LootboxContentBuilder { LootboxContent = content });
            // The items are ordered by rarity: b is Legendaer, c is Selten and a is Normal.
            Assert.Equal(new[] { "b", "c", "a" }, wrapper.SortedItems.Select(x => x.Key));
            Assert.Same(items["a"], wrapper.Items["a"].Item);
            Assert.Null(wrapper.GetLootBoxItem(wrapper.AllItemCount - 1)); // 4 entries: the currency comes first when opening
            var gebaeude = new TrainingsGebaeude { HasGebaeudeLimit = true, BauLimitierung = new List<BauEntry>
                { new BauEntry { VorbedinungClublevel = 1, Cost = new Resource(ResourceType.Euro, 100) }, new BauEntry { VorbedinungClublevel = 4 } } };
            // With the fourth argument false and club level 2 at least the first entry's level 1,
            // the entry starts first-time locked but ready to unlock.
            var neu = new BuildMenuEntryWrapper(gebaeude, 0, 2, false, null, null, 0, 0);
            Assert.True(neu.IsFirstTimeLocked && neu.IsReadyToUnlock && !neu.IsAvailable);
            neu.Unlock(); // tapped in the build menu
            Assert.True(neu.IsAvailable && !neu.IsReadyToUnlock);
            var zweites = new BuildMenuEntryWrapper(gebaeude, 1, 2, true, null, null, 0, 0);
            Assert.True(!zweites.IsRequirementsMet && zweites.VorbedinungClublevel == 4);
            // Index 2 lies past both BauLimitierung entries, which gives the final lock even at
            // level 9.
            Assert.True(new BuildMenuEntryWrapper(gebaeude, 2, 9, true, null, null, 0, 0).IsFinalLocked);
        }

        [Fact]
        public void WeltpokalUserWrapper_PointsGoalsSeasonEndAndZusatzspiel()
        {
            var stufe = new WeltpokalStufe { StufeId = 2, AnzahlMaxSpiele = 3 };
            // There are two goals: 3 points keeps the class and 7 points gives promotion.
            stufe.WeltpokalZiele.Ziele = new List<WeltpokalZiel>
            {
                new WeltpokalZiel { AnzahlPunkte = 3, Effekte = new List<WeltpokalEffekt> { new WeltpokalEffekt { Type = WeltpokelEffektTyp.Klassenerhalt } } },
                new WeltpokalZiel { AnzahlPunkte = 7, Effekte = new List<WeltpokalEffekt> { new WeltpokalEffekt { Type = WeltpokelEffektTyp.Aufstieg } } }
            };
            stufe.WeltpokalZusatzspiele.Zusatzspiele = new List<WeltpokalZusatzspiel> { new WeltpokalZusatzspiel { Kosten = new Resource(ResourceType.PrilazaCoins, 20) } };
            var user = new WeltpokalUser { WeltpokalStufeId = 2 };
            // With WinPoints 3, the results 2:0 and 1:1 score 3 + 1 = 4 points.
            user.WeltpokalHistory.Entries = new List<WeltpokalHistoryEntry> { new WeltpokalHistoryEntry { HeimTore = 2 }, new WeltpokalHistoryEntry { HeimTore = 1, AuswaertsTore = 1 } };
            user.ClaimableWeltpokalBelohnungen.Add(0);
            var wrapper = new WeltpokalUserWrapper(user, new WeltpokalStufeWrapper(stufe) { WinPoints = 3 }, new WeltpokalKonfiguration { WeltpokalStufen = new List<WeltpokalStufe> { stufe } });
            Assert.True(wrapper.CompleteAmountOfPunkte == 4 && wrapper.StufeWrapper.MaxPunkteAnzahl == 12); // (3 + 1) games * 3
            // 4 points reach goal 0, which is claimable, but fall short of goal 1's 7.
            Assert.True(wrapper.ClaimableLootbox(0) == LootboxStates.Lootable && wrapper.ClaimableLootbox(1) == LootboxStates.NotReached);
            // Two of the three maximum games have been played, so neither the extra game nor the
            // season close is allowed yet.
            Assert.True(wrapper.GetZusatzSpielStatus() == ZusatzSpielStatus.NochNichtAlleSpieleGespielt && wrapper.GetSaisonAbschliessenStatus() == WeltpokalSaisonAbschliessenStatus.HasOpenMatches);
            Assert.Equal(WeltpokalBeendetTyp.Klassenerhalt, wrapper.GetSeasionBeendetType());
            // A third win brings the points to 4 + 3 = 7. Clearing the claimables shows that goal
            // 1's reward is counted as newly reached.
            user.WeltpokalHistory.Entries.Add(new WeltpokalHistoryEntry { HeimTore = 3 }); user.ClaimableWeltpokalBelohnungen.Clear();
            Assert.Equal(new List<int> { 1 }, wrapper.GetReachedLootboxesAfterMatch());
            // Three games equal AnzahlMaxSpiele, so the season can close, and 7 points reach the
            // promotion goal.
            Assert.True(wrapper.GetSeasionBeendetType() == WeltpokalBeendetTyp.Aufstieg && wrapper.GetSaisonAbschliessenStatus() == WeltpokalSaisonAbschliessenStatus.Ok);
            Assert.Equal(ZusatzSpielStatus.BereitsAlleZieleErreicht, wrapper.GetZusatzSpielStatus());
            // The cost is the Kosten value of the only configured extra game.
            Assert.Equal(20, wrapper.NextZusatzSpielKosten);
        }
    }
}
