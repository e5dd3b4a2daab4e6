/*
 * Declares the player preference store. It covers the first-start flag, shop-container novelty,
 * Facebook and social connection state, guest and user records, music and sound mutes, and
 * notification settings with request timing. It also holds a Spielbericht to show at start,
 * server, proxy and asset-bundle URLs, the data package, the language, currency rates and a loca
 * debug switch. Most members come in get/set pairs.
 */
using System;
using Facebook.Unity;
using Evmefen.Shared.Authorization;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Platform
{
	public interface IPritatorPlayerPrefs
	{
		/// <summary>
		/// This is the only property; every other setting uses explicit get and set methods.
		/// </summary>
		bool HasComfiredInitialNotifications { get; set; }

		bool IsFirstStart();
		void SetFirstStart(bool firstStart);

		bool IsIngameShopContainerNew(IngameShopContainer ingameShopContainer);
		void SetIngameShopContainerToNotNew(IngameShopContainer ingameShopContainer);

		void SetFacebookButton(bool active);
		void DisableFacebookConnection();
		/// <summary>
		/// Takes the Facebook SDK AccessToken type, which GetFacebookAccessToken also returns.
		/// </summary>
		void SetFaceBookConnection(AccessToken token);
		AccessToken GetFacebookAccessToken();
		string GetFacebookUserId();
		bool IsConnectedToFacebook();

		void SetSocialButton(bool active);
		void DisableSocialConnection();
		void EnableSocialConnection();
		bool HasFailedSocialLogin();
		
		void SetGuestAuth(GuestAuth guestAuth);
		GuestAuth GetGuestAuth();
		
		void SetUser(User user);
		User GetUser();
		
		bool IsMusicMuted();
		bool IsSoundMuted();
		void MuteMusic(bool value);
		void MuteSound(bool value);
		
		bool IsNotificationSendingEnabled();
		/// <summary>
		/// The optional parameter defaults to true, so EnableNotifications() passes true and false
		/// must be given explicitly.
		/// </summary>
		void EnableNotifications(bool value = true);

		/// <summary>
		/// Nullable DateTime, so a missing request date can be returned as null.
		/// </summary>
		DateTime? GetLastNotificationRequestDate();
		void UpdateLastNotificationRequestDate();
		void InvalidateLastNotificationRequestDateForTesting();

		int GetNotificationRequestIntervalIndex();
		void SetNotificationRequestIntervalIndex(int index);
		
		void SetSpielberichtToShowAtStart(Guid id);
		Guid GetSpielberichtIdToShowAtStart();		
		/// <summary>
		/// Takes a nullable DateTime, matching the nullable getter below it.
		/// </summary>
		void SetTimeToForceShowSpielberichtAtStart(DateTime? dateTime);
		DateTime? GetTimeToForceShowSpielberichtAtStart();
		
		void SetServerUrl(string serverUrl);
		string GetServerUrl();
        
		void SetServerProxyUrl(string serverProxyUrl);
		string GetServerProxyUrl();
        
		void SetAssetBundleUrl(string assetBundleUrl);
		string GetAssetBundleUrl();

		DataPackage GetDataPackage();
		void SetDataPackage(DataPackage datapackage);

		string GetSelectedLanguage();
		void SetSelectedLanguage(string value);

		void ResetPlayerPrefs();

		void SetCurrencyExchangeRates(CurrencyExchange currencyExchange);
		CurrencyExchange GetCurrencyExchangeRates();
		
		void SetLocaDebug(bool isOn);
		bool IsLocaDebug();
		void OverrideDeviceId(string id);
	}
}
