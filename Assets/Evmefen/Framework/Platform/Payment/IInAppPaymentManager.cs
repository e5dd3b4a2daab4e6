/*
 * In-app purchase manager contract built on Unity IAP. Because it is itself an IStoreListener, it
 * also receives the store's initialization and purchase callbacks.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.UIEntities;
using UnityEngine.Purchasing;

namespace Evmefen.Framework.Platform.Payment
{
    public interface IInAppPaymentManager : IStoreListener
    {
        bool IsInitialized { get; }
        bool IsPaymentEnabled { get; }
        bool IsPaymentInProgress { get; }

		/// <summary>
		/// The purchase result comes back through the callback as an IngameShopContainerBuyResult
		/// together with the Unity IAP Product.
		/// </summary>
		void Purchase(string productId, Action<IngameShopContainerBuyResult, Product> callback);
        string GetLocalizedPriceString(string productId);
        void Initialize(Action callback);
        EuroExchangeStatus GetEuroExchange(string productId);
	    decimal GetLocalizedPrice(string productId);
	    /// <summary>
	    /// Because the flag is passed by ref, the method can write a second result back to the
	    /// caller alongside the returned symbol.
	    /// </summary>
	    string GetLocalPriceCurrencySymbol(string productId, ref bool leftOrRight);
	    string GetCurrencySymbolOfPriceText(string priceText, decimal priceValue, ref bool leftOrRight);
    }
}
