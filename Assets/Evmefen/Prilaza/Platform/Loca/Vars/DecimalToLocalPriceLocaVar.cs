/*
 * Formats a decimal price in one of two ways. With a culture, it uses that culture's currency
 * format. Otherwise it prints two decimals and attaches a given symbol on the left or right.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using System.Globalization;

    public class DecimalToLocalPriceLocaVar : BaseLocaVar<decimal>
    {
        private readonly CultureInfo culture;
        private readonly string currencySymbol = string.Empty;
        private readonly bool leftOrRight;

        public DecimalToLocalPriceLocaVar(decimal value, CultureInfo culture)
            : base(value)
        {
            this.culture = culture;
        }

        public DecimalToLocalPriceLocaVar(decimal value, string currencySymbol, bool leftOrRight)
            : base(value)
        {
            this.currencySymbol = currencySymbol;
            this.leftOrRight = leftOrRight;
        }

        protected override string GetValueInternal()
        {
            if (this.culture != null)
            {
                var format = this.culture.NumberFormat;
                // "C2" takes the symbol, its position and the separators from the culture, always
                // with two decimals.
                return this.value.ToString("C2", format);
            }

            // Without a culture, "F2" uses the current thread culture's decimal separator. With
            // symbol "$" and leftOrRight true, 4.5 becomes "$4.50".
            var result = this.value.ToString("F2");
            if (this.leftOrRight)
            {
                result = this.currencySymbol + result;
            }
            else
            {
                result += this.currencySymbol;
            }

            return result;
        }
    }
}
