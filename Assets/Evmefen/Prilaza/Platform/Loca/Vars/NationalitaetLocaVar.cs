/*
 * Localizes a Land value by building the key "_LAND_<NAME>_" from its upper-cased enum name and
 * looking it up.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class NationalitaetLocaVar : BaseLocaVar<Land>
    {
        public NationalitaetLocaVar(Land value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            return this.GetLocaInternal(string.Format("_LAND_{0}_", this.value.ToString().ToUpperInvariant()));
        }
    }
}
