namespace Prilaza.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Evmefen.Prilaza.Domain.Builder;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.Extensions;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.UIEntities;
    using Xunit;

    public class DomainEntityTests
    {
        // an interface answered by one function of (method name, arguments); unknown calls answer the default value
        public class Fake<T> : DispatchProxy
        {
            public Func<string, object[], object> Answer;

            public static T Of(Func<string, object[], object> answer)
            {
                var proxy = Create<T, Fake<T>>();
                ((Fake<T>)(object)proxy).Answer = answer;
                return proxy;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                var result = Answer(method.Name, args);
                return result ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
            }
        }

        private static GebaeudeAufwertungEntry Stufe(int kosten, int clublevel, int punkte, int minuten)
        {
            return new GebaeudeAufwertungEntry
            {
                VorbedinungTyp = GebaeudeAufwertenVorbedinungTyp.Clublevel, VorbedinungClublevel = clublevel,
                KostenTyp = GebaeudeAufwertungKostenTyp.Resource, KostenResource = new Resource(ResourceType.Euro, kosten),
                KostenItems = new Dictionary<string, int>(), BelohungClublevelPunkte = punkte, Bauzeit = new EntityTimeSpan(0, 0, minuten, 0)
            };
        }

        [Fact]
        public void GebaeudeWrapper_UpgradeRequirementCostAndBuildTimeComeFromTheNextStufe_AndTheRenovationAndConstructionStates()
        {
            IoC.Clear();
            IoC.Set(() => Fake<IResourcesRepository>.Of((m, a) => (ResourceType)a[0] == ResourceType.Euro ? 500 : 0), IoCLifespan.Singleton);
            var gebaeude = new TrainingsGebaeude { Id = 1, Bauzeit = new EntityTimeSpan(0, 1, 0, 0) };
            gebaeude.GebaeudeStufen = new List<GebaeudeAufwertungEntry> { Stufe(100, 1, 10, 0), Stufe(400, 3, 20, 30), Stufe(900, 5, 40, 60) };
            var lager = new GebaeudeInstance { UniqueId = "Lager", GebaeudeStufe = 1 };
            gebaeude.GebaeudeStufen[2].VorbedinungTyp = GebaeudeAufwertenVorbedinungTyp.Gebaeude;
            gebaeude.GebaeudeStufen[2].VorbedinungGebaeude = new GebaeudeStufe { UniqueId = "Lager", Stufe = 2 };
            var instances = new Dictionary<long, GebaeudeInstance>
            {
                { 7, new GebaeudeInstance { UniqueId = gebaeude.UniqueId, GebaeudeStufe = 1, StartBauzeit = DateTime.UtcNow.AddHours(-2) } },
                { 8, lager }
            };

            var wrapper = new GebaeudeWrapper(gebaeude, 7, instances, 0, 0, new List<Gebaeude> { gebaeude }, 2, false);
            Assert.True(wrapper.IsFreigeschaltet());
            Assert.Same(gebaeude.GebaeudeStufen[1], wrapper.GetAufwertungRequirement());
            Assert.Equal(400, wrapper.GetRequiredResourceForAufwertung().Value);
            Assert.Equal(TimeSpan.FromMinutes(30), wrapper.GetAufwertungBauzeit());
            Assert.Equal(20, wrapper.GetClublevelPunktReward());
            Assert.True(wrapper.HasEnoughCashForAufwertung());
            Assert.False(wrapper.IsClubLevelRequirementMet()); // needs level 3, club has 2
            Assert.Equal(3, wrapper.GetRequiredClubLevelForAufwertung());
            Assert.False(wrapper.IsBaustelleClaimable());
            Assert.Equal(GeneralGebaeudeState.Builded, wrapper.GeneralGebaeudeState);

            // after the upgrade the wrapper keeps the level it was made with
            instances[7].GebaeudeStufe = 2;
            Assert.Equal(1, wrapper.PreviousGebaeudeLevel);
            Assert.Equal(20, wrapper.GetPreviousClubLevelPunktReward());
            Assert.False(wrapper.HasEnoughCashForAufwertung()); // 900 > 500
            Assert.False(wrapper.IsBuildingRequirementMet()); // Lager needs Stufe 2
            lager.GebaeudeStufe = 2;
            Assert.True(wrapper.IsBuildingRequirementMet());

            // level 0 must be renovated; a construction site is claimable once its build time has passed
            instances[7].GebaeudeStufe = 0;
            Assert.Equal(GeneralGebaeudeState.Renovierbar, wrapper.GeneralGebaeudeState);
            instances[7].GebaeudeStufe = 1;
            instances[7].IsBaustelle = true;
            Assert.True(wrapper.IsBaustelleClaimable());
            instances[7].StartBauzeit = DateTime.UtcNow.AddMinutes(-30);
            Assert.True(wrapper.IsGebaeudeUnderConstruction);
            Assert.InRange(wrapper.GetRemainingBauzeit().TotalMinutes, 29, 30);
            Assert.Equal(GeneralGebaeudeState.OnBuilding, wrapper.GeneralGebaeudeState);
        }

        [Fact]
        public void FussballspielerCandidate_AgeFrischeUnlockedSlotsAndAbilityCostFromTheDataPackage()
        {
            IoC.Clear();
            var faehigkeit = new Spielerfaehigkeit { Id = 3, EffektstaerkeProFaehigkeitslevel = new Dictionary<int, FaehigkeitsLevel>
            {
                { 1, new FaehigkeitsLevel { Effektstaerke = 2, UpgradeKosten = 250 } }, { 2, new FaehigkeitsLevel { Effektstaerke = 5, UpgradeKosten = 700 } }
            } };
            IoC.Set(() => Fake<IDataPackageRepository>.Of((m, a) => m == "GetSpielerFaehigkeit" && (long)a[0] == 3 ? faehigkeit : null), IoCLifespan.Singleton);
            IoC.Set(() => Fake<IFussballspielerRepository>.Of((m, a) => null), IoCLifespan.Singleton);
            var spieler = new Fussballspieler
            {
                Alter = 24, Position = Fussballspielerposition.TW, Spielerstaerke = 4, AktuelleFrische = 10,
                FaehigkeitsSlots = new List<FaehigkeitsSlot>
                {
                    new FaehigkeitsSlot { FreischaltungSpielerstaerke = 1, Faehigkeit = 3, Faehigkeitslevel = 1 },
                    new FaehigkeitsSlot { FreischaltungSpielerstaerke = 4 },
                    new FaehigkeitsSlot { FreischaltungSpielerstaerke = 6 }
                }
            };

            var candidate = FussballspielerCandidate.CreateInstance(new FussballspielerCandidateBuilder { Fussballspieler = spieler }, true);

            Assert.True(candidate.IsEnemy);
            Assert.Equal(24, candidate.Age);
            Assert.Equal(Fussballspielerposition.TW.Normalize(), candidate.NormalizedPosition);
            Assert.True(candidate.HasEnoughFrischeForSpiel(-10));
            Assert.False(candidate.HasEnoughFrischeForSpiel(-11));
            Assert.Equal(2, candidate.GetUnlockedFaehigkeitsSlotCount());
            Assert.Equal(3, candidate.FaehigkeitenSlots.Count);
            Assert.Equal(250, candidate.GetFaehigkeitAufwertenCost(candidate.FaehigkeitenSlots[0]));
            Assert.Equal(2, candidate.FaehigkeitenSlots[0].GetEffektStaerke());
            Assert.Equal(0, candidate.GetFaehigkeitAufwertenCost(candidate.FaehigkeitenSlots[1]));
        }

        [Fact]
        public void LootboxContentBuilder_WrapsEachItemOfTheDataPackage_RarestFirst_AndBuildMenuEntryStates()
        {
            IoC.Clear();
            var items = new Dictionary<string, Item>
            {
                { "a", new Spielsystem { Id = 1, Raritaetsstufe = Raritaetsstufe.Normal } },
                { "b", new Spielsystem { Id = 2, Raritaetsstufe = Raritaetsstufe.Legendaer } },
                { "c", new Spielsystem { Id = 3, Raritaetsstufe = Raritaetsstufe.Selten } }
            };
            IoC.Set(() => Fake<IDataPackageRepository>.Of((m, a) => m == "GetItem" ? items[(string)a[0]] : null), IoCLifespan.Singleton);
            var content = new LootboxContent { Items = { { "a", 1 }, { "b", 2 }, { "c", 1 } } };
            content.Currencies[ResourceType.Euro] = 50;

            var wrapper = LootboxContentWrapper.CreateInstance(new LootboxContentBuilder { LootboxContent = content });

            Assert.Equal(4, wrapper.AllItemCount);
            Assert.Equal(new[] { "b", "c", "a" }, wrapper.SortedItems.Select(x => x.Key));
            Assert.Same(items["a"], wrapper.Items["a"].Item);
            Assert.Null(wrapper.GetLootBoxItem(3)); // the currency comes first when opening

            var gebaeude = new TrainingsGebaeude { HasGebaeudeLimit = true, BauLimitierung = new List<BauEntry>
            {
                new BauEntry { VorbedinungClublevel = 1, Cost = new Resource(ResourceType.Euro, 100) }, new BauEntry { VorbedinungClublevel = 4 }
            } };
            var neu = new BuildMenuEntryWrapper(gebaeude, 0, 2, false, new List<Item>(), new List<Lootbox>(), 0, 0);
            Assert.True(neu.IsFirstTimeLocked && neu.IsReadyToUnlock && !neu.IsAvailable);
            neu.Unlock();
            Assert.True(neu.IsAvailable && !neu.IsReadyToUnlock);
            var zweites = new BuildMenuEntryWrapper(gebaeude, 1, 2, true, new List<Item>(), new List<Lootbox>(), 0, 0);
            Assert.False(zweites.IsRequirementsMet);
            Assert.Equal(4, zweites.VorbedinungClublevel);
            Assert.True(new BuildMenuEntryWrapper(gebaeude, 2, 9, true, null, null, 0, 0).IsFinalLocked);
        }
    }
}
