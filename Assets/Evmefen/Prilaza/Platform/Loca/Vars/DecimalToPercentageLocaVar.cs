/*
 * The value is not scaled before formatting. For example, 12.4 becomes "12 %" and 0.25 becomes "0
 * %".
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class DecimalToPercentageLocaVar : BaseLocaVar<decimal>
    {
        public DecimalToPercentageLocaVar(decimal value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            return string.Format("{0} %", value.ToString("##0"));
        }
    }
}
