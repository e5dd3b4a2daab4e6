/*
 * Fills an existing AufstellungsModelData for one lineup slot and returns the same instance.
 * Player and position are always copied. Only when a player is set does it compute the strength at
 * that position using the malus table, flag a mismatch with the player's own position, and build a
 * candidate that includes any running training. With a null player, the remaining fields keep
 * whatever the instance already held.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Spieleralterung;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class AufstellungsModelDataBuilder
    {
        public AufstellungsModelDataBuilder()
        {
        }

        public Fussballspielerposition Position { get; set; }

        public Fussballspieler Fussballspieler { get; set; }

        public MalusFussballspielerPositionen MalusFussballspielerPositionen { get; set; }

        public AufstellungsModelData Build(AufstellungsModelData instance, bool isEnemy)
        {
            instance.Fussballspieler = Fussballspieler;
            instance.Position = Position;

            if (Fussballspieler != null)
            {
                instance.FussballspielerCalculatedStaerke = instance.Fussballspieler.CalculateStaerke(Position, MalusFussballspielerPositionen);
                // This compares the player's own position with the slot's position, so a player
                // placed off-position is flagged.
                instance.IsFussballspielerFalschePosition = instance.Fussballspieler.Position != Position;

                var builder = new FussballspielerCandidateBuilder();

                // The full training mapping is fetched on every build, and a player with no entry
                // gets a candidate without a running training.
                var fussballspielerTrainigsMapping = IoC.Get<ITrainingsRepository>().GetAllFussballspielerTrainingsablaufMapping();
                builder.Fussballspieler = Fussballspieler;

                if (fussballspielerTrainigsMapping.ContainsKey(builder.Fussballspieler.Id))
                {
                    builder.CurrentRunningTraining = fussballspielerTrainigsMapping[builder.Fussballspieler.Id];
                }

                instance.Candidate = FussballspielerCandidate.CreateInstance(builder, isEnemy);

            }
            return instance;
        }
    }
}
