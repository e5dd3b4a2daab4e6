/*
 * Pairs a hover icon type with an integer priority index.
 */
namespace Evmefen.Shared.Entities
{
    public struct HoverIconResult
    {
        public HoverIconTyp IconTyp;
        public int PriorityIndex;
    }
}
