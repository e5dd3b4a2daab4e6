/*
 * Formats an int with an explicit plus for positive values, so 5 becomes "+5". Zero and negative
 * values keep their plain ToString form.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class SignWithNumberLocaVar : BaseLocaVar<int>
    {
        public SignWithNumberLocaVar(int value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            if (this.value > 0)
            {
                return string.Format("+{0}", this.value);
            }

            return this.value.ToString();
        }
    }
}
