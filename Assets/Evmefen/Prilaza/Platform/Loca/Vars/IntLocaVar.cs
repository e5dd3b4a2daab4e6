/*
 * Renders the integer as plain text, with no scaling or suffix.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class IntLocaVar : BaseLocaVar<int>
    {
        public IntLocaVar(int value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            return value.ToString();
        }
    }
}
