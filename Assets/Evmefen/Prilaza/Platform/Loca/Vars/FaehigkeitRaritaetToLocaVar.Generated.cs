/*
 * Turns a rarity level into its localized ability-tooltip label. Normal and Gewoehnlich share one
 * key.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class FaehigkeitRaritaetToLocaVar : BaseLocaVar<Raritaetsstufe>
    {
        public FaehigkeitRaritaetToLocaVar(Raritaetsstufe value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            // GetLocaInternal keeps the default-language choice made by the caller, so these
            // labels follow GetValue or GetDefaultLanguageValue.
            switch (this.value)
            {
                case Raritaetsstufe.Normal:
                case Raritaetsstufe.Gewoehnlich:
                    return this.GetLocaInternal("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_RARITAET_GEWOEHNLICH_");

                case Raritaetsstufe.Ungewoehnlich:
                    return this.GetLocaInternal("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_RARITAET_UNGEWOEHNLICH_");

                case Raritaetsstufe.Selten:
                    return this.GetLocaInternal("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_RARITAET_SELTEN_");

                case Raritaetsstufe.Episch:
                    return this.GetLocaInternal("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_RARITAET_EPISCH_");

                case Raritaetsstufe.Legendaer:
                    return this.GetLocaInternal("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_RARITAET_LEGENDAER_");
            }

            // Any enum value without a case returns this literal text, which is not localized.
            return "Missing Loca";
        }
    }
}
