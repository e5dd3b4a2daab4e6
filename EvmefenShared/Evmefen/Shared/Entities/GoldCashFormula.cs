/*
 * Converts between cash and gold at a fixed ratio and reports a ratio of zero or less as a
 * configuration error.
 */
using Evmefen.Shared.Entities.ErrorHandling;
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    [Serializable]
    public class GoldCashFormula : IErrorHandling
    {
        [DataMember]
        public int ConversionValue { get; set; }

        /// <summary>
        /// Rounds up, so any remainder costs a whole gold: with ConversionValue 100, 250 cash gives
        /// ceil(2.5) = 3.
        /// </summary>
        public int CashToGold(int value)
        {
            return (int)Math.Ceiling(value / (double)ConversionValue);
        }

        /// <summary>
        /// Multiplies without rounding, so 3 gold gives 300 cash, and the round trip returns the
        /// same cash only for multiples of ConversionValue.
        /// </summary>
        public int GoldToCash(int value)
        {
            return value * ConversionValue;
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (ConversionValue <= 0)
            {
                return "GoldCashFormula Conversion Value 0 is not allowed, please set value > 0";
            }
            return string.Empty;
        }
    }
}
