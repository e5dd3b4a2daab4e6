/*
 * Wraps a special offer and derives display values from it: the remaining time, the lootbox name
 * and card count through the data package repository, and the price texts through the in-app
 * payment manager.
 */
using System;
using System.Linq;

using Evmefen.Framework.Platform.Payment;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class SpecialOfferWrapper : EntityWrapper<SpecialOffer>
	{
		public SpecialOfferWrapper(SpecialOffer specialOffer)
		{
			this.Entity = specialOffer;
		}

		public TimeSpan TimeRemaining
		{
			get
			{
				// Turns negative once ValidUnil has passed.
				return this.Entity.ValidUnil - DateTime.UtcNow;
			}
		}

		private Lootbox Lootbox
		{
			get
			{
				// Resolved on every access, so LootBoxTitle and LootBoxCount each do their own
				// lookup.
				return IoC.Get<IDataPackageRepository>().GetLootboxByRef(this.Entity.LootboxRef);
			}
		}

		public String LootBoxTitle
		{
			get
			{
				return this.Lootbox.Name;
			}
		}

		/// <summary>
		/// Anzahl der Karten in der Lootbox des Angebots
		/// </summary>
		public Int32 LootBoxCount
		{
			get
			{
				// Counts only the first Stufe and sums AnzahlAuschuettungen over every entry of
				// every rarity. First throws if there are no Stufen.
				return this.Lootbox.ItemListenReferenz.Stufen.First().RaritaetsEntries.Values.Sum(x => x.Sum(y => y.AnzahlAuschuettungen));
			}
		}

		/// <summary>
		/// Der Preis im Store
		/// </summary>
		public String GetPriceText()
		{
			return IoC.Get<IInAppPaymentManager>().GetLocalizedPriceString(this.Entity.StoreId);
		}

		/// <summary>
		/// Der Preis ohne den Rabatt des Angebots
		/// </summary>
		public String GetFullPriceNoDiscountText()
		{
			IInAppPaymentManager paymentManager = IoC.Get<IInAppPaymentManager>();
			Boolean leftOrRight = false;
			String currencySymbol = paymentManager.GetLocalPriceCurrencySymbol(this.Entity.StoreId, ref leftOrRight);
			// Undoes the discount, e.g. a price of 7.99 with Rabatt 20 gives 7.99 * 100 / 80 =
			// 9.9875, shown as 9.99. Rabatt must stay below 100.
			Decimal fullPrice = paymentManager.GetLocalizedPrice(this.Entity.StoreId) * 100 / (100 - this.Entity.Rabatt);

			return new DecimalToLocalPriceLocaVar(Math.Round(fullPrice, 2), currencySymbol, leftOrRight).GetValue();
		}

		public String GetDiscountValueAsText()
		{
			return this.Entity.Rabatt + "%";
		}
	}
}
