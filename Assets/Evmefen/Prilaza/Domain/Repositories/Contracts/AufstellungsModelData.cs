/*
 * Holds one lineup slot's position, player, candidate, calculated strength and wrong-position
 * flag. CreateInstance passes a fresh empty instance and the isEnemy flag to the builder's Build
 * and returns its result.
 */
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public class AufstellungsModelData
    {
        public Fussballspielerposition Position { get; set; }

        public Fussballspieler Fussballspieler { get; set; }

        public FussballspielerCandidate Candidate { get; set; }

        public int FussballspielerCalculatedStaerke { get; set; }

        public bool IsFussballspielerFalschePosition { get; set; }

        public static AufstellungsModelData CreateInstance(AufstellungsModelDataBuilder builder, bool isEnemy)
        {
            return builder.Build(new AufstellungsModelData(), isEnemy);
        }
    }
}
