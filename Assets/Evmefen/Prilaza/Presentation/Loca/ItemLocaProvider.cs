/*
 * Turns items, rarities, entity types and shop containers into localized names and descriptions
 * through the ILoca service from IoC. Item texts are themselves loca keys. Null items and null
 * texts yield an empty string instead of a lookup. Shop containers choose between their own texts
 * and the texts of their single item kind through UseContainerTexts. Some paths go back through
 * the IItemLocaProvider registered in IoC instead of calling this instance directly, so the output
 * depends on which provider is registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class ItemLocaProvider : IItemLocaProvider
    {
        /// <summary>
        /// A rarity without a case here falls back to its enum name instead of throwing.
        /// </summary>
        public string GetKategorie(Raritaetsstufe raritaetsstufe)
        {
            switch (raritaetsstufe)
            {
                case Raritaetsstufe.Gewoehnlich: return IoC.Get<ILoca>().Get("_ITEM_RARITY_GEWOEHNLICH_");
                case Raritaetsstufe.Normal: return IoC.Get<ILoca>().Get("_ITEM_RARITY_NORMAL_");
                case Raritaetsstufe.Ungewoehnlich: return IoC.Get<ILoca>().Get("_ITEM_RARITY_UNGEWOEHNLICH_");
                case Raritaetsstufe.Selten: return IoC.Get<ILoca>().Get("_ITEM_RARITY_SELTEN_");
                case Raritaetsstufe.Episch: return IoC.Get<ILoca>().Get("_ITEM_RARITY_EPISCH_");
                case Raritaetsstufe.Legendaer: return IoC.Get<ILoca>().Get("_ITEM_RARITY_LEGENDAER_");
                default: return raritaetsstufe.ToString();
            }
        }

        /// <summary>
        /// Entity types without a header key fall back to their enum name.
        /// </summary>
        public string GetItemAuswahlHeader(EntityType type)
        {
            switch (type)
            {
                case EntityType.Spielsystem: return IoC.Get<ILoca>().Get("_INTERFACE_TITEL_SPIELSYSTEME_AUSWAHL_");
                case EntityType.Taktikanweisung: return IoC.Get<ILoca>().Get("_INTERFACE_TITEL_GEHEIMTAKTIK_AUSWAHL_");
                case EntityType.Spezialaktion: return IoC.Get<ILoca>().Get("_INTERFACE_TITEL_SPEZIALAKTION_AUSWAHL_");
                case EntityType.TrainingsItem: return IoC.Get<ILoca>().Get("_INTERFACE_TITEL_TRAININGSITEM_AUSWAHL_");
                default: return type.ToString();
            }
        }

        public string GetItemName(Item item)
        {
            return item == null || item.Name == null ? String.Empty : IoC.Get<ILoca>().Get(item.Name);
        }

        public string GetItemFlufftext(Item item)
        {
            return item == null || item.Flufftext == null ? String.Empty : IoC.Get<ILoca>().Get(item.Flufftext);
        }

        public string GetItemKeineKompetenz()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TOOLTIP_SPEZIALAKTION_AUSWAHL_KEINE_KOMPETENZ_");
        }

        /// <summary>
        /// The checks run in a fixed order. A container that grants euros uses its own description
        /// with the amount, for example ErhaltEuro 500, and ignores its items. An empty or mixed
        /// item list uses the container description. Otherwise the first item's description is
        /// used, followed by its fluff text.
        /// </summary>
        public string GetShopItemDescription(IngameShopContainerWrapper container)
        {
            var description = container.Entity.Beschreibung;
            if (container.Entity.ErhaltEuro > 0)
                return IoC.Get<ILoca>().Get(description, container.Entity.ErhaltEuro.ToIntLocaVar());

            if (UseContainerTexts(container.Items))
                return IoC.Get<ILoca>().Get(description);

            // Indexing is in range here because UseContainerTexts returned false, and that only
            // happens when at least one item exists.
            var item = container.Items[0];
            var text = IoC.Get<IItemLocaProvider>().GetItemBeschreibung(item);
            switch (item.Type)
            {
                case EntityType.Spezialaktion:
                    // If Type says Spezialaktion but the object is a different class, the cast
                    // yields null and the method throws.
                    var spezialAktion = item as Spezialaktion;
                    if (spezialAktion == null)
                        throw new ArgumentNullException("spezialAktion is missing");

                    text = IoC.Get<ILoca>().Get(item.Beschreibung,
                        spezialAktion.AufladungProSpiel.ToIntLocaVar(), spezialAktion.StaerkebonusVorteil.ToIntLocaVar(),
                        spezialAktion.ExtrabonusFuehrung.ToIntLocaVar(), spezialAktion.ExtrabonusGleichstand.ToIntLocaVar(), spezialAktion.ExtrabonusRueckstand.ToIntLocaVar());
                    break;
            }

            // The fluff text is appended after a blank line, wrapped in bold and italic rich-text
            // tags.
            text += "\n\n<b><i>" + IoC.Get<IItemLocaProvider>().GetItemFlufftext(item) + "</i></b>";
            return IoC.Get<ILoca>().Get(text);
        }

        /// <summary>
        /// When the items are empty or mixed, the container name key is used, so items[0] is only
        /// read when at least one item exists.
        /// </summary>
        public string GetShopItemName(String name, IList<Item> items)
        {
            return IoC.Get<ILoca>().Get(UseContainerTexts(items) ? name : items[0].Name);
        }

        public string GetShopItemNameDefaultLanguage(String name, IList<Item> items)
        {
            return IoC.Get<ILoca>().GetDefaultLanguageLoca(UseContainerTexts(items) ? name : items[0].Name);
        }

        /// <summary>
        /// The five Spezialaktion values are passed in this order: charge per match, strength
        /// bonus, then the extra bonus when leading, level and trailing.
        /// </summary>
        public string GetItemBeschreibung(Item item)
        {
            if (item == null || item.Beschreibung == null)
                return String.Empty;

            // besonderer Text fuer bestimmten Item-Type
            var spezialaktion = item as Spezialaktion;
            if (null != spezialaktion)
            {
                return IoC.Get<ILoca>().Get(spezialaktion.Beschreibung, spezialaktion.AufladungProSpiel.ToIntLocaVar(),
                    spezialaktion.StaerkebonusVorteil.ToIntLocaVar(), spezialaktion.ExtrabonusFuehrung.ToIntLocaVar(),
                    spezialaktion.ExtrabonusGleichstand.ToIntLocaVar(), spezialaktion.ExtrabonusRueckstand.ToIntLocaVar());
            }

            var spielsystem = item as Spielsystem;
            if (null != spielsystem)
            {
                return IoC.Get<ILoca>().Get(spielsystem.Beschreibung);
            }

            return IoC.Get<ILoca>().Get(item.Beschreibung);
        }

        public string GetItemKurzBeschreibung(Item item)
        {
            if (item == null || item.Kurzbeschreibung == null)
                return String.Empty;

            // besonderer Kurztext fuer bestimmten Item-Type
            var spezialaktion = item as Spezialaktion;
            if (null != spezialaktion)
            {
                // The short text of a Spezialaktion only takes the strength bonus.
                return IoC.Get<ILoca>().Get(item.Kurzbeschreibung, spezialaktion.StaerkebonusVorteil.ToIntLocaVar());
            }

            return IoC.Get<ILoca>().Get(item.Kurzbeschreibung);
        }

        /// <summary>
        /// Only rarity categories are supported. Their EnumValue is cast to Raritaetsstufe, and any
        /// other category type throws ArgumentException.
        /// </summary>
        public string GetKategorie(Kategorie kategorie)
        {
            switch (kategorie.Type)
            {
                case KategorieType.Raritaetsstufe: return GetKategorie((Raritaetsstufe)kategorie.EnumValue);
            }

            throw new ArgumentException(String.Format("The kategorie type {0} is not supported by the item loca provider", kategorie.Type));
        }

        /// <summary>
        /// Ids [7,7,7] give false, so the item texts are used. Ids [7,9] give true. An empty list
        /// gives true, and a single item gives false.
        /// </summary>
        private static bool UseContainerTexts(IList<Item> items)
        {
            return (items.Count == 0) || ((items.Count > 1) && items.Any(x => (x.Id != items[0].Id)));
        }
    }
}
