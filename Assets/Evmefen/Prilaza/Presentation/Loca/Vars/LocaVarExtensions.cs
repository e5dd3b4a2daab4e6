/*
 * Supplies extension methods that wrap raw values into the loca var objects passed to ILoca.Get,
 * such as minute.ToIntLocaVar(). Each method only calls a constructor, so how a value is shown is
 * decided entirely inside the var class it creates.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Loca.Vars
{
    public static class LocaVarExtensions
    {
        public static NationalitaetLocaVar ToNationalitaetLocaVar(this Land val)
        {
            return new NationalitaetLocaVar(val);
        }

        public static TalentToLocaVar ToTalentLocaVar(this FussballspielerTalentStufe val)
        {
            return new TalentToLocaVar(val);
        }

        public static IntLocaVar ToIntLocaVar(this int val)
        {
            return new IntLocaVar(val);
        }

        /// <summary>
        /// The int overload and the double overload both create an IntToTimeLocaVar, so either
        /// value type leads to the same var type.
        /// </summary>
        public static IntToTimeLocaVar ToTimeLocaVar(this int val)
        {
            return new IntToTimeLocaVar(val);
        }

        public static IntToTimeLocaVar ToTimeLocaVar(this double val)
        {
            return new IntToTimeLocaVar(val);
        }

        /// <summary>
        /// As with the time var, int and double both produce the same big-time var type.
        /// </summary>
        public static IntToBigTimeLocaVar ToBigTimeLocaVar(this int val)
        {
            return new IntToBigTimeLocaVar(val);
        }

        public static IntToBigTimeLocaVar ToBigTimeLocaVar(this double val)
        {
            return new IntToBigTimeLocaVar(val);
        }

        public static CashLocaVar ToCashLocaVar(this int val)
        {
            return new CashLocaVar(val);
        }

        public static StringLocaVar ToStringLocaVar(this string val)
        {
            return new StringLocaVar(val);
        }

        public static FussballspielerFullNameLocaVar ToFussballspielerFullNameLocaVar(this Fussballspieler val)
        {
            return new FussballspielerFullNameLocaVar(val);
        }

        /// <summary>
        /// The count of purchases left is passed to its var unchanged.
        /// </summary>
        public static IntToPurchasesLeft ToIntToPurchasesLeft(this int leftAmount)
        {
            return new IntToPurchasesLeft(leftAmount);
        }

        public static ItemCountBadgeVar ToItemCountBadgeVar(this int val)
        {
            return new ItemCountBadgeVar(val);
        }

        public static NumberGroupSeparatorLocaVar ToNumberGroupSeparatorLocaVar(this int val)
        {
            return new NumberGroupSeparatorLocaVar(val);
        }

        /// <summary>
        /// The value is only wrapped here, and any sign is added by SignWithNumberLocaVar.
        /// </summary>
        public static SignWithNumberLocaVar ToSignWithNumberLocaVar(this int val)
        {
            return new SignWithNumberLocaVar(val);
        }

        /// <summary>
        /// This overload leaves the formatting of the price to the given culture.
        /// </summary>
        public static DecimalToLocalPriceLocaVar ToDecimalLocalPriceLocaVar(this decimal amount, System.Globalization.CultureInfo culture)
        {
            return new DecimalToLocalPriceLocaVar(amount, culture);
        }

        /// <summary>
        /// This overload passes an explicit currency symbol and side flag unchanged, and what true
        /// means is decided by the var.
        /// </summary>
        public static DecimalToLocalPriceLocaVar ToDecimalLocalPriceLocaVar(this decimal amount, string currencySymbol, bool leftOrRight)
        {
            return new DecimalToLocalPriceLocaVar(amount, currencySymbol, leftOrRight);
        }

        /// <summary>
        /// The round value and the side flag are passed through unchanged, and any rounding happens
        /// inside PriceRoundedLocaVar.
        /// </summary>
        public static PriceRoundedLocaVar ToPriceRoundedLocaVar(this decimal amount, string currencySymbol, int roundValue, bool leftOrRight)
        {
            return new PriceRoundedLocaVar(amount, currencySymbol, roundValue, leftOrRight);
        }

        /// <summary>
        /// The decimal is wrapped as it is, and any scaling to a percentage happens inside
        /// DecimalToPercentageLocaVar.
        /// </summary>
        public static DecimalToPercentageLocaVar ToDecimalPercentageLocaVar(this decimal amount)
        {
            return new DecimalToPercentageLocaVar(amount);
        }
    }
}
