/*
 * Turns a rarity level into its localized item label. Each level has its own key, including
 * Normal.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class ItemRarityLocaVar : BaseLocaVar<Raritaetsstufe>
    {
        public ItemRarityLocaVar(Raritaetsstufe value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            // GetLocaInternal keeps the caller's default-language choice for these lookups.
            switch (this.value)
            {
                case Raritaetsstufe.Normal:
                    return this.GetLocaInternal("_ITEM_RARITY_NORMAL_");

                case Raritaetsstufe.Gewoehnlich:
                    return this.GetLocaInternal("_ITEM_RARITY_GEWOEHNLICH_");

                case Raritaetsstufe.Ungewoehnlich:
                    return this.GetLocaInternal("_ITEM_RARITY_UNGEWOEHNLICH_");

                case Raritaetsstufe.Selten:
                    return this.GetLocaInternal("_ITEM_RARITY_SELTEN_");

                case Raritaetsstufe.Episch:
                    return this.GetLocaInternal("_ITEM_RARITY_EPISCH_");

                case Raritaetsstufe.Legendaer:
                    return this.GetLocaInternal("_ITEM_RARITY_LEGENDAER_");
            }

            // Enum values without a case get this literal text, which is not localized.
            return "Missing Loca";
        }
    }
}
