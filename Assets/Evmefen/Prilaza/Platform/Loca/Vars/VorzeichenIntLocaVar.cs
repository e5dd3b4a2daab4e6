/*
 * Builds a signed number whose sign comes from the bool and whose digits come from the value's
 * magnitude. For example, (-3, true) gives "+3" and (5, false) gives "-5".
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class VorzeichenIntLocaVar : BaseLocaVar<int, bool>
    {
        public VorzeichenIntLocaVar(int value, bool positiv) : base(value, positiv)
        {
        }

        protected override string GetValueInternal()
        {
            return string.Format("{0}{1}", this.value2 ? "+" : "-", System.Math.Abs(this.value));
        }
    }
}
