/*
 * Computes displayed strength values for a lineup that maps positions to candidates. Each placed
 * player's total is built from base strength, a wrong-position malus, buffs from other players'
 * ability slots and equipped tactic items. Those per-player results are then summed per team
 * section. A separate routine marks positions whose corrected system weighting lies above the
 * lineup's average. Malus tables and weight corrections are fetched from the data package
 * repository through IoC on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class StaerkeBerechnungRepository : IStaerkeBerechnungRepository
    {
        /// <summary>
        /// Builds every per-player entry first, then groups the entries by the section their placed
        /// position belongs to.
        /// </summary>
        public MyTeamUiMannschaftsstaerkeModel GetMannschaftsstaerkeModel(Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung, Spielsystem selectedSpielsystem, ITaktikSlotRepository taktikSlotRepository)
        {
            MyTeamUiMannschaftsstaerkeModel myTeamUiMannschaftsstaerkeModel = new MyTeamUiMannschaftsstaerkeModel();
            MyTeamUiSpielerstaerkeModel spielerstaerkeModel = GetSpielerStaerkeModel(aufstellung, selectedSpielsystem,  taktikSlotRepository);
            // Walks the enum indices from last to first, so sections are added in reverse
            // declaration order. Casting the index back to the enum assumes the values run
            // consecutively from zero.
            for (int i = Enum.GetNames(typeof(Mannschaftsteil)).Length - 1; i >= 0; i--)
            {
                Mannschaftsteil mannschaftsteil = (Mannschaftsteil)i;
                var staerkeData = spielerstaerkeModel.SpielerstaerkeData.Where(x => x.CurrentAufgestelltePosition.GetMannschaftsteil() == mannschaftsteil).ToList();
                int mannschaftsteilStaerke = staerkeData.Sum(data => data.TotalStaerke);
                // A section is flagged when any player in it has a negative position malus or a
                // negative net buff.
                bool falschAufgestellterSpieler = staerkeData.Any(x => x.FalschePositionMalus < 0 || x.BuffsStaerke < 0);
                bool buffingSpieler = staerkeData.Any(x => x.BuffsStaerke > 0);
                
                myTeamUiMannschaftsstaerkeModel.Mannschaftsteile.Add(new MyTeamUiMannschaftsstaerkeMannschaftsteilData(mannschaftsteil, buffingSpieler, falschAufgestellterSpieler, mannschaftsteilStaerke));
            }

            return myTeamUiMannschaftsstaerkeModel;
        }
        
        /// <summary>
        /// Returns, per lineup candidate, the ability slots that apply to the selected player at
        /// the selected position. Empty slots are skipped.
        /// </summary>
        public Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> GetBuffingFussballspielers(FussballspielerCandidate selectedFussballspielerCandidate, Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung, Fussballspielerposition selectedFussballspielerposition, Spielsystem currentSpielsystem)
        {
            Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> buffingFussballspielers = new Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>>();
            foreach (var kvp in aufstellung)
            {
                foreach (FaehigkeitsslotWrapper slot in kvp.Value.FaehigkeitenSlots)
                {
                    if (slot.Faehigkeit == null)
                    {
                        continue;
                    }
                    
                    // Because && binds tighter than ||, a slot matching the selected position
                    // counts for any lineup member. A slot tied to the current game system counts
                    // only when its owner is the selected candidate.
                    if (slot.Faehigkeit.Position.Contains(selectedFussballspielerposition) || slot.Faehigkeit.Spielsysteme.Contains(currentSpielsystem.UniqueId) && kvp.Value.Entity.Id == selectedFussballspielerCandidate.Entity.Id)
                    {
                        if (!buffingFussballspielers.ContainsKey(kvp.Value))
                        {
                            buffingFussballspielers[kvp.Value] = new List<FaehigkeitsslotWrapper>();
                        }
                        buffingFussballspielers[kvp.Value].Add(slot);
                    }
                }
            }

            return buffingFussballspielers;
        }
        
        /// <summary>
        /// Produces one entry per lineup pair, in the dictionary's enumeration order.
        /// </summary>
        public MyTeamUiSpielerstaerkeModel GetSpielerStaerkeModel(Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung, Spielsystem currentSpielsystem, ITaktikSlotRepository taktikSlotRepo)
        {
            MyTeamUiSpielerstaerkeModel model = new MyTeamUiSpielerstaerkeModel();
            foreach (KeyValuePair<Fussballspielerposition, FussballspielerCandidate> kvp in aufstellung)
            {
                var data = GetSpielerstaerkeUebersichtData(kvp.Value, kvp.Key, aufstellung, currentSpielsystem, taktikSlotRepo);
                model.SpielerstaerkeData.Add(data);
            }

            return model;
        }
        
        /// <summary>
        /// Splits the applicable slots into the candidate's own and those of teammates. Only
        /// teammate slots and tactic items add to BuffsStaerke. Self-buffs are stored for display
        /// but not summed.
        /// </summary>
        public MyTeamUiSpielerstaerkeData GetSpielerstaerkeUebersichtData(FussballspielerCandidate candidate, Fussballspielerposition position, Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung, Spielsystem selectedSpielsystem, ITaktikSlotRepository taktikSlotRepo)
        {
            Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> buffingFussballspielers = GetBuffingFussballspielers(candidate, aufstellung, position, selectedSpielsystem);
            // Matching is by entity id, so the candidate's own slots land here even if another
            // candidate object wraps the same entity.
            Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> candidateBuffs = buffingFussballspielers.Where(x => x.Key.Entity.Id == candidate.Entity.Id).ToDictionary(x => x.Key, x => x.Value);
            
            // Except compares whole key/value pairs. The lists are the same instances as in
            // candidateBuffs, so exactly the self entries are removed.
            Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> buffingCandidates = buffingFussballspielers.Except(candidateBuffs).ToDictionary(x => x.Key, x => x.Value);
            MalusFussballspielerPositionen malusFussballspielerPositionen = IoC.Get<IDataPackageRepository>().GetMalusFussballspielerPositionen();

            Mannschaftsteil mannschaftsteil = position.GetMannschaftsteil();
            // Without a tactic slot repository, no tactic buffs apply.
            List<TaktikItemBase> equippedTaktikItemBases = taktikSlotRepo == null ? new List<TaktikItemBase>() : taktikSlotRepo.GetEquippedTaktikItemBases();
            // An item qualifies if it targets this position's section or this exact position.
            List<TaktikItemBase> equippedForPosition = equippedTaktikItemBases.Where(x => x.Mannschaftsteile.Any(y => y.Mannschaftsteil == mannschaftsteil) || x.Positionen.Any(y => y.Position == position)).ToList();

            Dictionary<TaktikItemBase, int> taktikBuffs = new Dictionary<TaktikItemBase, int>();

            int taktikbuffStaerke = 0;
            foreach (var equippedTaktikItemBase in equippedForPosition)
            {
                // An item that qualifies only by section but has no strength entry for this
                // position contributes 0.
                int effectStrength = equippedTaktikItemBase.GetEffektStaerke().ContainsKey(position) ? equippedTaktikItemBase.GetEffektStaerke()[position] : 0;
                taktikbuffStaerke += effectStrength;
                if (taktikBuffs.ContainsKey(equippedTaktikItemBase))
                {
                    taktikBuffs[equippedTaktikItemBase] += effectStrength;
                }
                else
                {
                    taktikBuffs.Add(equippedTaktikItemBase, effectStrength);
                }
            }
            
            int buffStaerke = buffingCandidates.Sum(x => x.Value.Sum(y => y.GetEffektStaerke())) + taktikbuffStaerke;
            int malusFuerFalscheAufstellung = malusFussballspielerPositionen.GetMalus(candidate.Entity.Position, position);

            MyTeamUiSpielerstaerkeData data = new MyTeamUiSpielerstaerkeData();
            data.CurrentCandidate = candidate;
            data.CurrentAufgestelltePosition = position;
            data.SelfBuffsOfCurrentCandidate = candidateBuffs;
            data.FussballspielerBuffingCurrentCandidate = buffingCandidates;
            data.TaktikbuffsOnCurrentCandidate = taktikBuffs;
            data.FalschePositionMalus = malusFuerFalscheAufstellung;
            data.BuffsStaerke = buffStaerke;
            // The total is floored at 1. For example, base 50, malus -10 and buffs 5 give 45,
            // while base 3 and malus -10 give -7, which clamps to 1.
            data.TotalStaerke = Mathf.Clamp(candidate.Entity.Spielerstaerke + malusFuerFalscheAufstellung + buffStaerke, 1, int.MaxValue);

            return data;
        }

        /// <summary>
        /// Analyzes the given formation and game system. Important positions will be returned in the dictionary with the value true and non important ones with the false value.
        /// </summary>
        public Dictionary<Fussballspielerposition, bool> GetImportantPositions(Spielsystem currentSpielsystem, List<Fussballspielerposition> aufstellung)
        {
            // Without a game system there are no weightings, so nothing is marked.
            if (currentSpielsystem == null)
            {
                return new Dictionary<Fussballspielerposition, bool>();
            }

            Dictionary<Fussballspielerposition, int> spielsystemPositionGewichtungen =
                currentSpielsystem.Gewichtung.ToDictionary<FussballspielerpositionGewichtung, Fussballspielerposition, int>(x => x.Position, x => x.Gewichtung);

            Dictionary<Fussballspielerposition, int> spielsystemgewichtugskorrektur = IoC.Get<IDataPackageRepository>().GetSpielsystemGewichtugskorrektur();

            Dictionary<Fussballspielerposition, int> bereinigteGewichtungen = new Dictionary<Fussballspielerposition, int>();
            int bereinigteGewichtungsSumme = 0;
            foreach (Fussballspielerposition position in aufstellung)
            {
                // Each position starts at 0, so positions missing from either table still count
                // toward the average. A position listed twice makes Add throw.
                bereinigteGewichtungen.Add(position, 0);
                if (!spielsystemPositionGewichtungen.ContainsKey(position))
                {
                    continue;
                }
                
                if (!spielsystemgewichtugskorrektur.ContainsKey(position))
                {
                    continue;
                }
                
                // Integer division truncates at each step, so weight 800 with correction 2 gives
                // 800 / 2 / 100 = 4, and 150 / 1 / 100 gives 1. A correction of zero throws
                // DivideByZeroException.
                int bereinigteGewichtung = spielsystemPositionGewichtungen[position] / spielsystemgewichtugskorrektur[position] / 100;
                bereinigteGewichtungsSumme += bereinigteGewichtung;
                bereinigteGewichtungen[position] = bereinigteGewichtung;
            }

            // Example: corrected weights 4, 2 and 0 give a mean of 2, so only the first position
            // is important because the comparison is strict. An empty lineup yields NaN here and
            // an empty result.
            float bereinigteGewichtungMittelwert = ( float)bereinigteGewichtungsSumme / (float)aufstellung.Count;
            return aufstellung.ToDictionary(pair => pair, pair => bereinigteGewichtungen[pair] > bereinigteGewichtungMittelwert);

        }

        /// <summary>
        /// Sums each candidate's base strength plus its malus, flooring each player at 1 before
        /// adding.
        /// </summary>
        private static int GetMannschaftsteilStaerke(Dictionary<FussballspielerCandidate, int> mannschaftsteilWithMalusse)
        {
            return mannschaftsteilWithMalusse.Sum(x => ( int )Mathf.Clamp(x.Key.Entity.Spielerstaerke + x.Value, 1, int.MaxValue));
        }

        /// <summary>
        /// Maps each candidate to the malus for its natural position versus where it is placed. The
        /// same candidate at two positions makes Add throw.
        /// </summary>
        private Dictionary<FussballspielerCandidate, int> GetFalschAufgestellteFussballspielerMalusse(Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung)
        {
            Dictionary<FussballspielerCandidate, int> falschAufgestellteFussballspieler = new Dictionary<FussballspielerCandidate, int>();
            IDataPackageRepository dataPackageRepository = IoC.Get<IDataPackageRepository>();
            foreach (KeyValuePair<Fussballspielerposition, FussballspielerCandidate> kvp in aufstellung)
            {
                falschAufgestellteFussballspieler.Add(kvp.Value, dataPackageRepository.GetMalusFussballspielerPositionen().GetMalus(kvp.Value.Entity.Position, kvp.Key));
            }

            return falschAufgestellteFussballspieler;
        }
    }
}
