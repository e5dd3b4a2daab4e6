/*
 * Contract computing MyTeamUi strength models from a lineup, given as a map from
 * Fussballspielerposition to FussballspielerCandidate, together with a Spielsystem. Three of the
 * five calls also take an ITaktikSlotRepository.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IStaerkeBerechnungRepository
    {
        MyTeamUiMannschaftsstaerkeModel GetMannschaftsstaerkeModel(
            Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung, Spielsystem selectedSpielsystem, ITaktikSlotRepository taktikSlotRepository);

        /// <summary>
        /// Maps candidates to FaehigkeitsslotWrapper lists for one selected candidate and position,
        /// and takes no tactic repository.
        /// </summary>
        Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> GetBuffingFussballspielers(
            FussballspielerCandidate selectedFussballspielerCandidate, Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung,
            Fussballspielerposition selectedFussballspielerposition, Spielsystem currentSpielsystem);

        MyTeamUiSpielerstaerkeModel GetSpielerStaerkeModel(Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung,
            Spielsystem currentSpielsystem, ITaktikSlotRepository taktikSlotRepo);

        MyTeamUiSpielerstaerkeData GetSpielerstaerkeUebersichtData(FussballspielerCandidate candidate, Fussballspielerposition position,
            Dictionary<Fussballspielerposition, FussballspielerCandidate> aufstellung, Spielsystem selectedSpielsystem, ITaktikSlotRepository taktikSlotRepo);

        /// <summary>
        /// Unlike the other members, it takes the lineup as a plain position list rather than a map
        /// to candidates, and returns a bool per position.
        /// </summary>
        Dictionary<Fussballspielerposition, bool> GetImportantPositions(Spielsystem currentSpielsystem, List<Fussballspielerposition> aufstellung);
    }
}
