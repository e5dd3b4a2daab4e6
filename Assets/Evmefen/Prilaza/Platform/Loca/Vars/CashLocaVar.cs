/*
 * Shortens large cash amounts with localized million and thousand suffixes, truncating by integer
 * division.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class CashLocaVar : BaseLocaVar<int>
    {
        private const int Modifier = 100;

        public const int Kilo = 1000;
        public const int Mega = 1000000;

        public CashLocaVar(int value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            // Abbreviation starts at 100 times the unit. For example, 150,000,000 becomes "150"
            // plus the million suffix, 123,456 becomes "123" plus the kilo suffix, and 99,999
            // stays "99999".
            if (this.value >= Mega * Modifier)
            {
                var h = this.value / Mega;
                return h + this.GetLocaInternal("_INTERFACE_CONTENT_MILLION_SHORT_");
            }

            if (this.value >= Kilo * Modifier)
            {
                var k = this.value / Kilo;
                return k + this.GetLocaInternal("_INTERFACE_CONTENT_KILO_SHORT_");
            }

            return this.value.ToString();
        }
    }
}
