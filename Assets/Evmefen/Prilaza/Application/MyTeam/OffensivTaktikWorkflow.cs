/*
 * A tactic workflow that differs from its base only by reporting itself as offensive.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class OffensivTaktikWorkflow : BaseTaktikWorkflow
    {
        public OffensivTaktikWorkflow()
        {
        }

        public override bool IsOffensiv()
            => true;
    }
}
