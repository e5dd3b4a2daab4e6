/*
 * Builds the FussballspielerCandidate view model from the player set on the builder. Build
 * resolves the ability slots for every player. For enemies it marks IsEnemy and returns at that
 * point. Own players additionally get lock state, TP and XP caps, upgrade flags, next-strength
 * costs, training data and an upgrade count. After that come the helpers for birthday, freshness
 * bonus and career end, run in that order on the same instance.
 */
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.InversionOfControl;
using System;
using System.Linq;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class FussballspielerCandidateBuilder
    {
        public FussballspielerCandidateBuilder()
        {
        }

        public Fussballspieler Fussballspieler { get; set; }

        public Trainingsablauf CurrentRunningTraining { get; set; }

        public Trainingskonfiguration Trainingskonfiguration { get; set; }

        public int FrischeKosten { get; set; }

        public FussballspielerCandidate Build(FussballspielerCandidate instance, bool isEnemy)
        {
            instance.Entity = Fussballspieler;

            // Counts slots whose ability can be upgraded, plus one if strength can be upgraded.
            // For example, two upgradable slots plus strength gives 3. Enemies return before this
            // count is stored.
            var crafteableAbilitiesCount = 0;

            // Ordering by unlock strength keeps FaehigkeitenSlots in ascending unlock order.
            foreach (var faehigkeitsSlot in instance.Entity.FaehigkeitsSlots.OrderBy(x => x.FreischaltungSpielerstaerke))
            {
                var faehigkeitsslot = new FaehigkeitsslotWrapper(faehigkeitsSlot);
                faehigkeitsslot.Faehigkeit = IoC.Get<IDataPackageRepository>().GetSpielerFaehigkeit(faehigkeitsSlot.Faehigkeit);

                // The training item is looked up only when the ability resolved; otherwise Item
                // stays unset.
                if (faehigkeitsslot.Faehigkeit != null)
                {
                    faehigkeitsslot.Item = IoC.Get<IDataPackageRepository>().GetTrainingsItemForSpielerfaehigkeit(faehigkeitsslot.Faehigkeit.UniqueId);
                }

                faehigkeitsslot.IsMaxLevel = IoC.Get<IFussballspielerRepository>().IsFaehigkeitSlotMaxLevel(faehigkeitsSlot);

                if (IoC.Get<IFussballspielerRepository>().CanFaehigkeitAufwerten(faehigkeitsSlot, false))
                {
                    crafteableAbilitiesCount++;
                }

                instance.FaehigkeitenSlots.Add(faehigkeitsslot);
            }

            if (isEnemy)
            {
                instance.IsEnemy = true;
                return instance;
            }

            // Any remaining Sperrzeit above zero marks the player as locked.
            instance.IsGesperrt = instance.Entity.Sperrzeit > 0;

            instance.MalusPositionen = IoC.Get<IDataPackageRepository>().GetMalusFussballspielerPositionen();
            instance.MaxTp = IoC.Get<IDataPackageRepository>().GetMaxTp(instance.Entity.Talent, instance.Entity.Spielerstaerke);
            instance.MaxXp = IoC.Get<IDataPackageRepository>().GetMaxXp(instance.Entity.Talent, instance.Entity.Spielerstaerke);

            instance.CanAufwerten = IoC.Get<IFussballspielerRepository>().CanStaerkeAufwerten(instance.Entity);
            instance.HasEnoughCashForAufwertung = IoC.Get<IFussballspielerRepository>().HasEnoughCashForAufwertung(instance.Entity);

            {
                var faStaerke = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(instance.Entity.Talent, instance.Entity.Spielerstaerke);

                // Without an upgrade entry, the next-strength club points and freshness points
                // stay unset; with one, the freshness points are set to 0.
                if (faStaerke != null)
                {
                    instance.NextSpielerstaerkeClublevelPunkte = faStaerke.ClubLevelPunkte;
                    instance.NextSpielerstaerkeFrischePunkte = 0;
                }


                // Counts only slots unlocking at exactly the next strength, so a strength-4 player
                // counts the slots that unlock at 5.
                instance.NextSpielerstaerkeFaehigkeitsSlots = instance.Entity.FaehigkeitsSlots.Count(x => x.FreischaltungSpielerstaerke == (instance.Entity.Spielerstaerke + 1));
                instance.CurrentRunningTraining = this.CurrentRunningTraining;

                if (instance.CurrentRunningTraining != null)
                {
                    TrainingsitemWrapper item = IoC.Get<ITrainingsRepository>().GetItem(instance.CurrentRunningTraining.Trainingsitem);
                    instance.CurrentRunningTrainingItem = item;
                }

                // Derived from the builder's training, which AufstellungsModelDataBuilder sets
                // only when the mapping has the player.
                instance.IsInTraining = CurrentRunningTraining != null;
            }

            if (IoC.Get<IFussballspielerRepository>().CanStaerkeAufwerten(instance.Entity))
            {
                crafteableAbilitiesCount++;
            }

            instance.AufwertungenPossibleWithoutResourcesAmount = crafteableAbilitiesCount;
            instance.Trainingskonfiguration = IoC.Get<IDataPackageRepository>().GetTrainingskonfiguration();

            instance = CalculateNextBirtday(instance);
            instance = GetNextFrischeBonus(instance);
            instance = SetKarriereEnde(instance);

            return instance;
        }

        private FussballspielerCandidate CalculateNextBirtday(FussballspielerCandidate instance)
        {
            var spieler = this.Fussballspieler;
            var nextBirthdayKommendesJahr = spieler.NextGeburtstag;
            var now = IoC.Get<ITime>().GetNow();
            // The result is negative if NextGeburtstag lies before the current time.
            instance.TimeToNextBirthday = nextBirthdayKommendesJahr - now;
            return instance;
        }

        private FussballspielerCandidate GetNextFrischeBonus(FussballspielerCandidate instance)
        {
            var aktuellesAlter = Fussballspieler.Alter;
            var naechstesAlter = aktuellesAlter + 1;
            var alterungsEffektKonfiguration = IoC.Get<IDataPackageRepository>().GetFussballSpielerAlterungsConfig(Fussballspieler.Talent);
            // A missing ageing config yields 0 for both the current and the next-age bonus.
            instance.NextBonusFrische = alterungsEffektKonfiguration?.GetFrischeBonusAtAge(naechstesAlter) ?? 0;
            instance.CurrentBonusFrische = alterungsEffektKonfiguration?.GetFrischeBonusAtAge(aktuellesAlter) ?? 0;
            return instance;
        }

        private FussballspielerCandidate SetKarriereEnde(FussballspielerCandidate instance)
        {
            var aktuellesAlter = Fussballspieler.Alter;
            // With KarriereendeMit 35, age 34 is the last regular year and age 35 or more counts
            // as career end. The extension flag also requires HasKarriereVerlaengert, and the
            // extension cost is always 100.
            instance.IsLastRegularYear = Fussballspieler.KarriereendeMit - 1 == aktuellesAlter;
            instance.IsLastYearWithKarriereVerlaengern = instance.IsLastRegularYear && Fussballspieler.HasKarriereVerlaengert;
            instance.CanKarriereVerlaengern = !Fussballspieler.HasKarriereVerlaengert;
            instance.IsKarriereEnde = Fussballspieler.KarriereendeMit <= aktuellesAlter;
            instance.KarriereVerlaengernCost = 100;
            return instance;
        }
    }
}
