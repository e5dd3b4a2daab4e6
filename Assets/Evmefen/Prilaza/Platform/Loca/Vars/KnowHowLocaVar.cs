/*
 * Localizes a KnowHow value by upper-casing its enum name into a key. For example, a member named
 * Abc gives "_KNOWHOW_ABC_".
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class KnowHowLocaVar : BaseLocaVar<KnowHow>
    {
        public KnowHowLocaVar(KnowHow value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            // ToUpperInvariant keeps the key independent of the device culture.
            return this.GetLocaInternal(string.Format("_KNOWHOW_{0}_", this.value.ToString().ToUpperInvariant()));
        }
    }
}
