/*
 * Connects the game shop to Unity IAP. Initialize registers every shop container and special offer
 * store id as a consumable and starts Unity Purchasing with this object as listener. Purchase
 * starts a store transaction. ProcessPurchase leaves it pending while a BuyStoreCommand validates
 * the receipt with the backend, and only that command's result confirms the transaction and calls
 * back the game. The class also reads localized prices from product metadata and derives currency
 * symbols and euro prices from them.
 */
namespace Evmefen.Framework.Platform.Payment
{
	using System;
	using System.Linq;
	using Prilaza.Domain.Entities;
	using Prilaza.Domain.Repositories.Contracts;
	using Prilaza.Platform;
	using Prilaza.Platform.Logging;
	using Prilaza.Platform.Logging.Events;
	using Prilaza.Platform.Logging.TrackingProperties;
	using Framework.Platform.EventSystem;
	using Shared.Command;
	using Shared.Entities;
	using Shared.InversionOfControl;
	using Shared.PublishSubscribe;
	using Shared.Rest.Filter;
	using Shared.UIEntities;
	using Evmefen.Framework.Commands;

	using UnityEngine;
	using UnityEngine.Purchasing;
	using UnityEngine.Purchasing.Extension;

	public class InAppPaymentManager : IInAppPaymentManager, IStoreListener
	{
		/// <summary>
		/// Set in OnInitialized. It stays null after a failed initialization, which makes Purchase
		/// return without doing anything.
		/// </summary>
		private IStoreController controller;

		private IExtensionProvider extensions;

		/// <summary>
		/// Holds only the callback of the latest Purchase call; ValidateWithBackend receives
		/// whatever is stored when the store reports a purchase.
		/// </summary>
		private Action<IngameShopContainerBuyResult, Product> paymentCallback;

		private Action initCallback;

		/// <summary>
		/// Tells a failed store setup apart from a successful one, because IsInitialized is set in
		/// both cases.
		/// </summary>
		private bool initializationFailed;

		public bool IsInitialized { get; private set; }

		public bool IsPaymentEnabled { get; private set; }

		/// <summary>
		/// Set to indicate if there is some purchase in progress such as confirming price change.
		/// </summary>
		/// <value> <c>true</c> if is payment in progress; otherwise, <c>false</c>.</value>
		public bool IsPaymentInProgress { get; private set; }

		public void Initialize(Action callback)
		{
			if (this.IsInitialized)
			{
				// Already initialized
				callback();
				return;
			}

			// Products must be added to the builder before UnityPurchasing.Initialize, because the
			// store only offers ids the builder knows.
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(AppStore.GooglePlay));

			this.IsPaymentEnabled = true;

			// ensure that the store will allow this product
			const ProductType TypeActionKonsum = ProductType.Consumable;
			var ingameShopKategorien = IoC.Get<IDataPackageRepository>().GetAllIngameShopKategories();
			foreach (var category in ingameShopKategorien)
			{
				// Containers without a store id are skipped.
				var container = category.Container.Where(x => !string.IsNullOrEmpty(x.StoreId));
				foreach (var ingameShopContainer in container)
				{
					builder.AddProduct(ingameShopContainer.StoreId, TypeActionKonsum);
				}
			}

			var specialOfferKonfiguration = IoC.Get<IDataPackageRepository>().GetSpecialOfferKonfiguration();
			var specialOffers = specialOfferKonfiguration.SpecialOffers;

			foreach (var specialOfferEntryKonfiguration in specialOffers)
			{
				builder.AddProduct(specialOfferEntryKonfiguration.StoreId, TypeActionKonsum);
			}

			this.initCallback = callback;
			UnityPurchasing.Initialize(this, builder);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			this.extensions = extensions;

			foreach (var product in controller.products.all)
			{
				Debug.Log("Store: (" + product.availableToPurchase + ") " + product.metadata.localizedTitle + ": " + product.metadata.localizedDescription + " - " + product.metadata.localizedPriceString);
			}

			this.initializationFailed = false;
			this.IsInitialized = true;

			this.initCallback();
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Debug.Log("Store OnInitializeFailed: " + error);

			// Failure, like success, ends with IsInitialized true and initCallback invoked, so
			// callers waiting on Initialize always continue.
			this.initializationFailed = true;
			this.IsInitialized = true;
			this.initCallback();
		}

		public void Purchase(string productId, Action<IngameShopContainerBuyResult, Product> callback)
		{
			if (!this.IsInitialized)
			{
				return;
			}

			if (this.controller == null || this.extensions == null)
			{
				return;
			}

			 // The user id is passed to InitiatePurchase together with the product id.
			 var playerId = IoC.Get<IAuthFilter>().UserId;

			this.paymentCallback = callback;
			this.IsPaymentInProgress = true;
			this.controller.InitiatePurchase(productId, playerId);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			Debug.Log("ProcessPurchase");
			this.ValidateWithBackend(e.purchasedProduct, this.paymentCallback);

			// Pending keeps the transaction open in the store until ConfirmPurchase calls
			// ConfirmPendingPurchase after the backend has answered.
			return PurchaseProcessingResult.Pending;
		}

		public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
		{
			this.IsPaymentInProgress = false;

			Debug.Log("OnPurchaseFailed");

			// The failure reason is sent as a tracking event and also passed to the event system.
			var properties = new ErrorEventTrackingProperties("Purchase failed: Reason " + p).Init();

			IoC.Get<IPublishSubscribe>().Publish(new AmplitudeEvent(TrackingEvents.PurchaseIAPFailedEvent, properties));

			IoC.Get<IEventSystem>().Notify(p);
		}

		public string GetLocalizedPriceString(string productId)
		{
			if (this.controller != null)
			{
				var shopItem = this.controller.products.WithID(productId);
				if (shopItem == null)
				{
					// A missing controller or an unknown product yields the id followed by "?";
					// GetLocalizedPrice returns 0 in the same cases.
					return productId + "?";
				}

				return shopItem.metadata.localizedPriceString;
			}

			return productId + "?";
		}

		public decimal GetLocalizedPrice(string productId)
		{
			if (this.controller != null)
			{
				var shopItem = this.controller.products.WithID(productId);
				if (shopItem == null)
				{
					return new decimal(0);
				}

				return shopItem.metadata.localizedPrice;
			}

			return new decimal(0);
		}

		public string GetLocalPriceCurrencySymbol(string productId, ref bool leftOrRight)
		{
			string priceText = this.GetLocalizedPriceString(productId);
			decimal priceValue = this.GetLocalizedPrice(productId);

			return this.GetCurrencySymbolOfPriceText(priceText, priceValue, ref leftOrRight);
		}

		/// <summary>
		/// The symbol is whatever remains after removing digits, dots and commas, and leftOrRight
		/// is true when it starts in the first half of the text. "€1,99" gives "€" at index 0 with
		/// half length 2, so true; "1,99 €" gives " €" at index 4 with half length 3, so false.
		/// </summary>
		public string GetCurrencySymbolOfPriceText(string priceText, decimal priceValue, ref bool leftOrRight)
		{
			string curSymbol = this.RemoveAllExceptCurrencySmybol(priceText);
			int curStartIndex = priceText.IndexOf(curSymbol);
			int priceStart = priceText.Length / 2;
			leftOrRight = curStartIndex < priceStart;

			return curSymbol;
		}

		/// <summary>
		/// If initialization failed, the result is unsuccessful with price 0. Otherwise the store
		/// price is converted with CurrencyProvider. A negative result is replaced by the fallback
		/// provider's price for the store-specific id, and IsSuccessfull is set to false.
		/// </summary>
		public EuroExchangeStatus GetEuroExchange(string productId)
		{
			var result = new EuroExchangeStatus();

			if (this.initializationFailed)
			{
				result.IsSuccessfull = false;
				result.Price = new decimal(0);
				return result;
			}

			var shopItem = this.controller.products.WithID(productId);
			result.IsSuccessfull = true;
			result.Price = IoC.Get<CurrencyProvider>().GetEurPrice(shopItem.metadata.isoCurrencyCode, shopItem.metadata.localizedPrice);
			if (result.Price < 0)
			{
				result.Price = IoC.Get<FallbackStorePriceProvider>().GetPrice(shopItem.definition.storeSpecificId);
				result.IsSuccessfull = false;
			}

			return result;
		}

		private void ValidateWithBackend(Product product, Action<IngameShopContainerBuyResult, Product> paymentCallback)
		{
			var parameters = new IngameShopContainerBuyRequest();
			parameters.Receipt = product.receipt;

			// The currency and price are sent only when the product has metadata.
			if (product.metadata != null)
			{
				parameters.IsoCurrencyCode = product.metadata.isoCurrencyCode;
				parameters.LocalizedPrice = product.metadata.localizedPrice;
			}

			IoC.Get<ICommandPipeline>().Add(new BuyStoreCommand(
				parameters,
				result =>
				{
					// The store confirmation runs for every backend result, before the game
					// callback.
					this.ConfirmPurchase(product);

					if (paymentCallback != null)
					{
						paymentCallback(result, product);
					}
					else
					{
						var fallback = product.definition.storeSpecificId;
						IoC.Get<IPurchaseFallbackHandler>().CompletePurchase(fallback);
					}
				}));
		}

		private void ConfirmPurchase(Product product)
		{
			this.IsPaymentInProgress = false;
			this.controller.ConfirmPendingPurchase(product);
			Debug.Log("Purchase complete!");
		}

		/// <summary>
		/// Spaces and letters are kept; for example, "1.234,50 EUR" becomes " EUR".
		/// </summary>
		private string RemoveAllExceptCurrencySmybol(string text)
		{
		    var curSymbol = string.Empty;
            for (var i = 0; i < text.Length; i++)
			{
			    var curChar = text[i];
			    if (char.IsNumber(curChar) || curChar == '.' || curChar == ',')
			    {
			        continue;
			    }

			    curSymbol += curChar;
			}

		    return curSymbol;
		}
	}
}
