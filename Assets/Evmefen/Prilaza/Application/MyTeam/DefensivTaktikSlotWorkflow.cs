/*
 * Uses the shared tactic-slot workflow for the defensive side, as IsOffensiv returns false.
 */
namespace Evmefen.Prilaza.Application.MyTeam
{
    public class DefensivTaktikSlotWorkflow: BaseTaktikWorkflow
    {
        public DefensivTaktikSlotWorkflow():base()
        {}

        public override bool IsOffensiv()
        {
            return false;
        }
    }
}
