/*
 * Formats a decimal price to a fixed number of decimals and attaches a currency symbol. The symbol
 * goes in front when leftOrRight is true and after the number otherwise.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using System;

    public class PriceRoundedLocaVar : BaseLocaVar<decimal>
    {
        private readonly string currencySymbol;
        private readonly int roundValue;
        private readonly bool leftOrRight;

        public PriceRoundedLocaVar(decimal value, string currencySymbol, int roundValue, bool leftOrRight)
            : base(value)
        {
            this.currencySymbol = currencySymbol;
            this.roundValue = roundValue;
            this.leftOrRight = leftOrRight;
        }

        protected override string GetValueInternal()
        {
            // decimal Math.Round rounds midpoints to even, and "F" pads to the same digit count,
            // so 2.345 with roundValue 2 gives "2.34" and 3 with 2 gives "3.00". A negative
            // roundValue throws.
            var result = Math.Round(this.value, this.roundValue).ToString("F" + this.roundValue);
            if (this.leftOrRight)
            {
                return this.currencySymbol + result;
            }

            return result + this.currencySymbol;
        }
    }
}
