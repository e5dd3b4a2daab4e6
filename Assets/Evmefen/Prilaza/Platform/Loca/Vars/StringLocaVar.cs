/*
 * Passes the wrapped string through unchanged as a loca variable.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class StringLocaVar : BaseLocaVar<string>
    {
        public StringLocaVar(string value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            return this.value;
        }
    }
}
