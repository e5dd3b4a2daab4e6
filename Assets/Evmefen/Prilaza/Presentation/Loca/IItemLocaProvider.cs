/*
 * Localized item texts: category names from either a Raritaetsstufe or a Kategorie, selection
 * headers per EntityType, name and description variants for each Item, and shop item strings.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IItemLocaProvider
	{
		string GetKategorie(Raritaetsstufe raritaetsstufe);
		string GetKategorie(Kategorie kategorie);
		string GetItemAuswahlHeader(EntityType type);
		string GetItemName(Item item);
		string GetItemBeschreibung(Item item);
		string GetItemKurzBeschreibung(Item item);
		string GetItemFlufftext(Item item);
		string GetItemKeineKompetenz();
		string GetShopItemDescription(IngameShopContainerWrapper container);
		string GetShopItemName(string name, IList<Item> items);
	    /// <summary>
	    /// The DefaultLanguage variant takes the same name and item list as GetShopItemName.
	    /// </summary>
	    string GetShopItemNameDefaultLanguage(string name, IList<Item> items);
	}
}
