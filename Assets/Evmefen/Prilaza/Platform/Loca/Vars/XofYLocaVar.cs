/*
 * Renders two ints as "x<separator>y", for example (12, 25) as "12/25". Subclasses change only the
 * separator. Each number can optionally be grouped through NumberGroupSeparatorLocaVar.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class XofYLocaVar : BaseLocaVar<int, int>
    {
        private readonly bool numberGroupSeparator;

        public XofYLocaVar(int x, int y, bool numberGroupSeparator = false) : base(x, y)
        {
            this.numberGroupSeparator = numberGroupSeparator;
        }

        protected virtual string Separator
        {
            get { return "/"; }
        }

        protected override string GetValueInternal()
        {
            return string.Format("{0}{1}{2}", this.Format(this.value), this.Separator, this.Format(this.value2));
        }

        /// <summary>
        /// With grouping on, 1500 becomes "1,500" in an English culture. The inner var follows this
        /// var's isGetDefault, so both numbers use the same language as the outer string.
        /// </summary>
        private string Format(int number)
        {
            if (!this.numberGroupSeparator)
            {
                return number.ToString();
            }

            var locaVar = new NumberGroupSeparatorLocaVar(number);
            return this.isGetDefault ? locaVar.GetDefaultLanguageValue() : locaVar.GetValue();
        }
    }
}
