/*
 * Renders a count with an "x" suffix, e.g. 3 becomes "3x".
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class IntToPurchasesLeft : BaseLocaVar<int>
    {
        public IntToPurchasesLeft(int value) : base(value)
        {
        }


        protected override string GetValueInternal()
        {
            return string.Format("{0}x",value);
        }
    }
}
