/*
 * Maps each FussballspielerTalentStufe member to its own loca key with an explicit switch instead
 * of deriving the key from the enum name. This means a renamed member keeps its key.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class TalentToLocaVar : BaseLocaVar<FussballspielerTalentStufe>
    {
        public TalentToLocaVar(FussballspielerTalentStufe value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            switch (this.value)
            {
                case FussballspielerTalentStufe.Wenig:
                    return this.GetLocaInternal("_FUSSBALLSPIELER_TALENT_WENIG_");

                case FussballspielerTalentStufe.Mittel:
                    return this.GetLocaInternal("_FUSSBALLSPIELER_TALENT_MITTEL_");

                case FussballspielerTalentStufe.Gross:
                    return this.GetLocaInternal("_FUSSBALLSPIELER_TALENT_GROSS_");

                case FussballspielerTalentStufe.SehrGross:
                    return this.GetLocaInternal("_FUSSBALLSPIELER_TALENT_SEHRGROSS_");

                case FussballspielerTalentStufe.Riesig:
                    return this.GetLocaInternal("_FUSSBALLSPIELER_TALENT_RIESIG_");
            }

            // Any talent level not listed in the switch, such as a value cast from an unknown int,
            // produces the literal text "Missing Loca" instead of a lookup.
            return "Missing Loca";
        }
    }
}
