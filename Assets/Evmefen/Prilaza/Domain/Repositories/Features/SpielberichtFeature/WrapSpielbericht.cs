/*
 * Builds the display model for a match report from its raw report: the line-up of each team with a
 * per-position strength bonus, two intro phases with per-position weighting ratios and system
 * bonuses, and each side's important positions. Wrap drives the process. GetAufstellung first
 * calls CalculateStearkeBonus to refill the shared static stearkeBonusDict for one side, then
 * reads each lined-up position's bonus from it. The dictionary is cleared and rebuilt on every
 * GetAufstellung call, so its contents belong only to the side most recently processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielberichtFeature
{
    public static class WrapSpielbericht
    {
        /// <summary>
        /// Shared scratch table of summed strength bonuses per position. CalculateStearkeBonus
        /// fills it through AddToBonusDict, and GetAufstellung reads it right after, so the two
        /// calls must stay paired.
        /// </summary>
        private static Dictionary<Fussballspielerposition, int> stearkeBonusDict =
            new Dictionary<Fussballspielerposition, int>();

        /// <summary>
        /// Upper and lower bounds for the weighting ratios that GetGewichtungsVerhaeltnis hands out
        /// to the groups of positions.
        /// </summary>
        private const float MaxGewichtungsVerhaeltnis = 0.8f;
        private const float MinGewichtungsVerhaeltnis = 0.1f;

        /// <summary>
        /// Resolves the strength repository and, for a report with a real Id, fills the wrapper's
        /// line-ups, intro phases and important positions from the home and away matchplans.
        /// </summary>
        public static SpielberichtWrapper Wrap(Spielbericht spielbericht)
        {
            var starkeRepository = IoC.Get<IStaerkeBerechnungRepository>();
            // A report with an empty Id gets a bare wrapper with no line-ups, phases or important
            // positions.
            if (spielbericht.Id == Guid.Empty)
            {
                return new SpielberichtWrapper(spielbericht);
            }

            // The initializer runs in order, away line-up first and home second. Each
            // GetAufstellung call clears and refills stearkeBonusDict, so neither side's bonuses
            // leak into the other.
            var spielberichtWrapper = new SpielberichtWrapper(spielbericht)
            {
                AuswaertsAufstellung = GetAufstellung(false, spielbericht),
                HeimAufstellung = GetAufstellung(true, spielbericht),
                BasicSpielsystemIntroPhase = GetIntroPhase(spielbericht.HeimMatchplanEntities.Spielsystem,
                    spielbericht.AuswaertsMatchplanEntities.Spielsystem),
                FinalSpielsystemIntroPhase = GetIntroPhase(spielbericht.HeimMatchplanEntities.Spielsystem,
                    spielbericht.AuswaertsMatchplanEntities.Spielsystem),
                ImportantHeimPositions = starkeRepository.GetImportantPositions(
                    spielbericht.HeimMatchplanEntities.Spielsystem,
                    spielbericht.HeimMatchplan.Aufstellung.Keys.ToList()),
                ImportantAuswaertsPositions = starkeRepository.GetImportantPositions(
                    spielbericht.AuswaertsMatchplanEntities.Spielsystem,
                    spielbericht.AuswaertsMatchplan.Aufstellung.Keys.ToList())
            };
            
            return spielberichtWrapper;
        }

        /// <summary>
        /// Turns one side's line-up map (position to player Id) into wrappers that carry the player
        /// entity, the position played and the summed strength bonus for that position.
        /// </summary>
        public static List<SpielberichtFussballspielerWrapper> GetAufstellung(bool isHeim, Spielbericht spielbericht)
        {
            var aufstellung = new List<SpielberichtFussballspielerWrapper>();
            var auswahlAufstellung = !isHeim ? spielbericht.AuswaertsMatchplan.Aufstellung : spielbericht.HeimMatchplan.Aufstellung;
            var team = !isHeim ? spielbericht.AuswaertsTeam : spielbericht.HeimTeam;
            // This must run before the loop, because the loop reads stearkeBonusDict and that
            // table holds the previous side's values until it is recalculated here.
            CalculateStearkeBonus(isHeim, spielbericht);
            foreach (var aufstellungKeyValue in auswahlAufstellung)
            {
                var aufgestellterSpieler = new SpielberichtFussballspielerWrapper();
                // If the player Id is not in the team, Entity stays null, but the position and
                // bonus are still set.
                aufgestellterSpieler.Entity = team.FirstOrDefault(x => x.Id == aufstellungKeyValue.Value);
                aufgestellterSpieler.AufgestelltePosition = aufstellungKeyValue.Key;
                // The indexer cannot miss a key, because CalculateStearkeBonus ends by adding an
                // entry for every Fussballspielerposition value, even when the added amount is
                // zero.
                aufgestellterSpieler.StaerkeBonus = stearkeBonusDict[aufstellungKeyValue.Key];
                aufstellung.Add(aufgestellterSpieler);
            }

            return aufstellung;
        }
        
        /// <summary>
        /// Rebuilds stearkeBonusDict for one side in three passes: ability effects per lined-up
        /// player, a malus for players used off their own position, then tactic-item effects for
        /// every position.
        /// </summary>
        private static void CalculateStearkeBonus(bool isHeim, Spielbericht spielbericht)
        {
            var dataPackage = IoC.Get<IDataPackageRepository>();
            
            var malusFussballspielerPositionen = dataPackage.GetMalusFussballspielerPositionen();
            var spielsystem = !isHeim ? spielbericht.AuswaertsMatchplanEntities.Spielsystem : spielbericht.HeimMatchplanEntities.Spielsystem;
            var taktikItemsDefensiv = !isHeim ? spielbericht.AuswaertsMatchplanEntities.TaktikItemDefensiv : spielbericht.HeimMatchplanEntities.TaktikItemDefensiv;
            var taktikItemsOffensiv = !isHeim ? spielbericht.AuswaertsMatchplanEntities.TaktikItemOffensiv : spielbericht.HeimMatchplanEntities.TaktikItemOffensiv;
            var auswahlAufstellung = !isHeim ? spielbericht.AuswaertsMatchplan.Aufstellung : spielbericht.HeimMatchplan.Aufstellung;
            var team = !isHeim ? spielbericht.AuswaertsTeam : spielbericht.HeimTeam;  
            
            // Resets the bonuses left over from the previous call, since AddToBonusDict only adds
            // onto existing entries.
            stearkeBonusDict.Clear();
            
            foreach (var aufstellungPair in auswahlAufstellung)
            {
                var aufstellung = team.FirstOrDefault(x => x.Id == aufstellungPair.Value);
                // Line-up entries whose player Id is not in the team add no ability bonus and no
                // malus.
                if (aufstellung == null) continue;
                var fussballspielerFaehigkeitsSlotList = aufstellung.FaehigkeitsSlots;
                foreach (var aufstellungFaehigkeitsSlot in fussballspielerFaehigkeitsSlotList)
                {
                    var faehigkeitsslotWrapper = new FaehigkeitsslotWrapper(aufstellungFaehigkeitsSlot);
                    faehigkeitsslotWrapper.Faehigkeit =
                        dataPackage.GetSpielerFaehigkeit(aufstellungFaehigkeitsSlot.Faehigkeit);
                    // A slot whose ability the data package cannot resolve adds nothing.
                    if (faehigkeitsslotWrapper.Faehigkeit == null) continue;
                    var effektStaerke = faehigkeitsslotWrapper.GetEffektStaerke();
                    // The effect goes to every position the ability lists, which need not include
                    // the position the player is lined up on.
                    foreach (var position in faehigkeitsslotWrapper.Faehigkeit.Position)
                    {
                        AddToBonusDict(position,
                            effektStaerke);
                    }

                    // If the ability applies to this side's game system, the same effect is also
                    // added to the player's lined-up position.
                    if (faehigkeitsslotWrapper.Faehigkeit.Spielsysteme.Contains(spielsystem.UniqueId))
                    {
                        AddToBonusDict(aufstellungPair.Key, effektStaerke);
                    }
                }

                // A player lined up away from their own position gets the malus for that pair, in
                // the form (lined-up position, own position).
                if (aufstellungPair.Key != aufstellung.Position)
                {
                    AddToBonusDict(aufstellungPair.Key,
                        malusFussballspielerPositionen.GetMalus(aufstellungPair.Key, aufstellung.Position));
                }
            }
            
            // alle defensiv-Taktikitems, unabhängig welches Team
            var defensivTaktikItems = spielbericht.HeimMatchplanEntities.TaktikItemDefensiv.Cast<TaktikItemBase>().ToList();
            defensivTaktikItems.AddRange(spielbericht.AuswaertsMatchplanEntities.TaktikItemDefensiv.Cast<TaktikItemBase>());
            // alle offensiv-Taktikitems, unabhängig welches Team
            var offensivTaktikItems = spielbericht.HeimMatchplanEntities.TaktikItemOffensiv.Cast<TaktikItemBase>().ToList();
            offensivTaktikItems.AddRange(spielbericht.AuswaertsMatchplanEntities.TaktikItemOffensiv.Cast<TaktikItemBase>());

            // For each enum position, sums the effects of this side's equipped defensive and
            // offensive items. Each item is looked up by Id in the list combined from both teams.
            foreach (Fussballspielerposition fussballspielerposition in
                Enum.GetValues(typeof(Fussballspielerposition)))
            {
                int taktikItemDefensivEffektStaerke =
                    taktikItemsDefensiv.Sum(x => GetEffektStaerke(fussballspielerposition, x, defensivTaktikItems));
                var taktikItemOffensivEffektStaerke =
                    taktikItemsOffensiv.Sum(x => GetEffektStaerke(fussballspielerposition, x, offensivTaktikItems));
                AddToBonusDict(fussballspielerposition,
                    taktikItemDefensivEffektStaerke + taktikItemOffensivEffektStaerke);
            }
        }

        /// <summary>
        /// Finds the first item in taktikItems with the equipped item's Id and returns its effect
        /// for the position. It returns 0 when no item matches or the item has no entry for that
        /// position.
        /// </summary>
        private static int GetEffektStaerke(Fussballspielerposition position, TaktikItemBase equippedTaktikItem, IList<TaktikItemBase> taktikItems)
        {
            var ausgerüsteterTaktikItem = taktikItems.FirstOrDefault(y => equippedTaktikItem.Id == y.Id);
            if (ausgerüsteterTaktikItem == null) return 0;
            var effektStearke = ausgerüsteterTaktikItem.GetEffektStaerke();
            return !effektStearke.ContainsKey(position) ? 0 : effektStearke[position];
        }

        /// <summary>
        /// Pairs the home and away weighting ratios with each system's strength bonus. A null
        /// system yields empty dictionaries.
        /// </summary>
        private static IntroPhase GetIntroPhase(Spielsystem heimSpielsystem, Spielsystem auswaertsSpielsystem)
        {
            var introPhase = new IntroPhase();
            introPhase.HeimGewichtungsVerhaeltnis = GetGewichtungsVerhaeltnis(heimSpielsystem);
            introPhase.AuswaertsGewichtungsVerhaeltnis = GetGewichtungsVerhaeltnis(auswaertsSpielsystem);
            introPhase.HeimStaerkeBonus = GetStaerkeSpielsystemBonus(heimSpielsystem);
            introPhase.AuswaertsStaerkeBonus = GetStaerkeSpielsystemBonus(auswaertsSpielsystem);
            return introPhase;
        }
        
        /// <summary>
        /// Inverts position-to-weight into weight-to-positions. For example, {A:3, B:3, C:1}
        /// becomes {3:[A,B], 1:[C]}.
        /// </summary>
        private static Dictionary<int, List<Fussballspielerposition>> GetGewichtungen(
            Dictionary<Fussballspielerposition, int> total)
        {
            var gewichtungen = new Dictionary<int, List<Fussballspielerposition>>();
            foreach (var spielerPositionWerte in total)
            {
                if (!gewichtungen.ContainsKey(spielerPositionWerte.Value))
                {
                    gewichtungen.Add(spielerPositionWerte.Value, new List<Fussballspielerposition>());
                }

                gewichtungen[spielerPositionWerte.Value].Add(spielerPositionWerte.Key);
            }

            return gewichtungen;
        }

        /// <summary>
        /// Gives every position in the system a ratio by weight rank. Positions with equal weight
        /// share a ratio, and each lower group gets diff less, but never below
        /// MinGewichtungsVerhaeltnis. A null system or one with no weights gives an empty result.
        /// </summary>
        private static Dictionary<Fussballspielerposition, float> GetGewichtungsVerhaeltnis(Spielsystem spielsystem)
        {
            var spielsystemGewichtungen = new Dictionary<Fussballspielerposition, int>();

            if (spielsystem != null)
            {
                foreach (var fussballspielerpositionGewichtung in spielsystem.Gewichtung)
                {
                    // Dictionary.Add throws if the system lists the same position twice.
                    spielsystemGewichtungen.Add(fussballspielerpositionGewichtung.Position,
                        fussballspielerpositionGewichtung.Gewichtung);
                }
            }

            var spielsystemGewichtungenArray = spielsystemGewichtungen;

            var wertMax = spielsystemGewichtungenArray.Count > 0 ? spielsystemGewichtungenArray.Max(entry => entry.Value) : 0;
            var total = spielsystemGewichtungenArray.Sum(entry => entry.Value);
            var wertMin = spielsystemGewichtungenArray.Count > 0 ? spielsystemGewichtungenArray.Max(entry => entry.Value) : 0;
            var totalMin = spielsystemGewichtungenArray.Sum(entry => entry.Value);
            // Weight groups from highest to lowest, so the first group receives the largest ratio.
            var gradation = GetGewichtungen(spielsystemGewichtungen.ToDictionary(e => e.Key, e => e.Value))
                .OrderByDescending(entry => entry.Key);
            // The step between groups. With two groups it is 0.8 / 2 = 0.4. With no groups the
            // divisor is zero, but the result is only used inside the non-empty branch.
            var diff = MaxGewichtungsVerhaeltnis / gradation.Count();

            var gewichtungsVerhaeltnisDict = new Dictionary<Fussballspielerposition, float>();
            if (spielsystemGewichtungen.Count > 0)
            {
                float maxDiv = (float)wertMax / (float)total;
                float minDiv = (float)wertMin / (float)totalMin;
                float currentEntry = MaxGewichtungsVerhaeltnis * (minDiv / maxDiv);


                foreach (var gradationEntry in gradation)
                {
                    // The clamp is applied before each group is assigned, so no group goes below
                    // 0.1. With ten groups, diff is 0.08, and the later groups all stop at 0.1.
                    currentEntry = Mathf.Max(currentEntry, MinGewichtungsVerhaeltnis);
                    foreach (var fussballspielerposition in gradationEntry.Value)
                    {
                        gewichtungsVerhaeltnisDict.Add(fussballspielerposition, currentEntry);
                    }

                    // Worked example with {3:[A,B], 1:[C]} and a start of 0.8: A and B get 0.8,
                    // and C gets 0.8 − 0.4 = 0.4.
                    currentEntry = currentEntry - diff;
                }
            }

            return gewichtungsVerhaeltnisDict;
        }

        /// <summary>
        /// Copies the system's per-position strength bonuses into a dictionary. Duplicate positions
        /// make Add throw.
        /// </summary>
        private static Dictionary<Fussballspielerposition, int> GetStaerkeSpielsystemBonus(Spielsystem spielsystem)
        {
            var spielsystemBonus = new Dictionary<Fussballspielerposition, int>();

            if (spielsystem != null)
            {
                foreach (var fussballspielerpositionBonus in spielsystem.StaerkeBonus)
                {
                    spielsystemBonus.Add(fussballspielerpositionBonus.Position,
                        fussballspielerpositionBonus.Bonus);
                }
            }

            return spielsystemBonus;
        }

        /// <summary>
        /// Adds to an existing entry or creates it, so repeated contributions to one position
        /// accumulate. Two +3 effects and a −2 malus give 4.
        /// </summary>
        private static void AddToBonusDict(Fussballspielerposition position, int bonus)
        {
            if (stearkeBonusDict.ContainsKey(position))
            {
                stearkeBonusDict[position] = stearkeBonusDict[position] + bonus;
            }
            else
            { 
                stearkeBonusDict.Add(position, bonus);
            }
        }


    }
}
