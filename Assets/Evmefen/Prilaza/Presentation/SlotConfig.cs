/*
 * Describes which players a training slot takes; the constructor used decides which of the three
 * kinds it is.
 */
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Prilaza.Presentation
{
    /// <summary>
    /// Which players a training slot takes: any player, a part of the team or one position.
    /// </summary>
    public class SlotConfig
    {
        /// <summary>
        /// For Beliebig, Mannschaftsteil and Position keep their enum defaults and carry no
        /// meaning.
        /// </summary>
        public SlotConfig()
        {
            Type = SlotConfigType.Beliebig;
        }

        public SlotConfig(Mannschaftsteil mannschaftsteil)
        {
            Type = SlotConfigType.Mannschaftsteil;
            Mannschaftsteil = mannschaftsteil;
        }

        public SlotConfig(Fussballspielerposition position)
        {
            Type = SlotConfigType.Position;
            Position = position;
            // A position config also fills Mannschaftsteil from the position, so the team part is
            // known for every kind except Beliebig.
            Mannschaftsteil = position.GetMannschaftsteil();
        }

        public SlotConfigType Type { get; private set; }

        public Mannschaftsteil Mannschaftsteil { get; private set; }

        public Fussballspielerposition Position { get; private set; }
    }
}
