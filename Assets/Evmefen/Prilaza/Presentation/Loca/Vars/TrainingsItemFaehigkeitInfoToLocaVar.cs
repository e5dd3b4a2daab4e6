namespace Evmefen.Prilaza.Presentation.Loca.Vars
{
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Shared.Entities.Items;

    /// <summary>
    /// Type and rarity of a Faehigkeit training item, e.g. on the card of a lootbox's content.
    /// </summary>
    public class TrainingsItemFaehigkeitInfoToLocaVar : BaseLocaVar<TrainingsItem>
    {
        public TrainingsItemFaehigkeitInfoToLocaVar(TrainingsItem value) : base(value)
        {
        }

        /// <summary>
        /// The rarity follows the same language mode as this var, so default-language output stays
        /// in one language.
        /// </summary>
        protected override string GetValueInternal()
        {
            var raritaet = new ItemRarityLocaVar(this.value.Raritaetsstufe);
            var raritaetText = this.isGetDefault ? raritaet.GetDefaultLanguageValue() : raritaet.GetValue();
            // The result has the form "<training label> - <rarity label>".
            return this.GetLocaInternal("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_FAEHIGKEITSTRAINING_") + " - " + raritaetText;
        }
    }
}
