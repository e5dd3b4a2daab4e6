/*
 * Persists the client's local settings and session data in Unity PlayerPrefs, one key per setting.
 * Booleans are stored as 1/0 ints and dates as invariant round-trip strings. GuestAuth, User,
 * DataPackage and CurrencyExchange are stored as JSON through the IoC-registered IJSONSerializer.
 * The private helpers at the end perform these conversions and supply the default for an absent
 * key. Passing null for an object, or no value for the forced Spielbericht time, deletes the key
 * instead of storing an empty value.
 */
using System;
using System.Globalization;
using Facebook.Unity;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Contract;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Logging;
using UnityEngine;

namespace Evmefen.Prilaza.Platform
{
	public class PritatorPlayerPrefs : IPritatorPlayerPrefs
	{
		private const string FirstStartKey = "FirstStart";
		/// <summary>
		/// This is a prefix; the container id is appended, giving one key per shop container.
		/// </summary>
		private const string IngameShopContainerKey = "IngameShopContainerSeen_";
		private const string FacebookButtonKey = "FacebookButton";
		private const string FacebookTokenKey = "FacebookToken";
		private const string FacebookUserIdKey = "FacebookUserId";
		private const string FacebookExpirationKey = "FacebookExpiration";
		private const string SocialButtonKey = "SocialButton";
		private const string SocialConnectionKey = "SocialConnection";
		private const string GuestAuthKey = "GuestAuth";
		private const string UserKey = "User";
		private const string MusicMutedKey = "MusicMuted";
		private const string SoundMutedKey = "SoundMuted";
		private const string NotificationsKey = "NotificationsEnabled";
		private const string InitialNotificationsKey = "InitialNotificationsConfirmed";
		private const string LastNotificationRequestKey = "LastNotificationRequestDate";
		private const string NotificationIntervalKey = "NotificationRequestIntervalIndex";
		private const string SpielberichtAtStartKey = "SpielberichtToShowAtStart";
		private const string ForceSpielberichtAtStartKey = "TimeToForceShowSpielberichtAtStart";
		private const string ServerUrlKey = "ServerUrl";
		private const string ServerProxyUrlKey = "ServerProxyUrl";
		private const string AssetBundleUrlKey = "AssetBundleUrl";
		private const string DataPackageKey = "DataPackage";
		private const string SelectedLanguageKey = "SelectedLanguage";
		private const string CurrencyExchangeKey = "CurrencyExchangeRates";
		private const string LocaDebugKey = "LocaDebug";

		/// <summary>
		/// Reads false until the value has been set once.
		/// </summary>
		public bool HasComfiredInitialNotifications
		{
			get { return GetBool(InitialNotificationsKey, false); }
			set { SetBool(InitialNotificationsKey, value); }
		}

		public bool IsFirstStart()
		{
			// Reads true when the key has never been written, so a fresh install counts as a first
			// start.
			return GetBool(FirstStartKey, true);
		}

		public void SetFirstStart(bool firstStart)
		{
			SetBool(FirstStartKey, firstStart);
		}

		public bool IsIngameShopContainerNew(IngameShopContainer ingameShopContainer)
		{
			// Only whether the key exists matters, so any stored value marks the container as
			// seen.
			return !PlayerPrefs.HasKey(IngameShopContainerKey + ingameShopContainer.Id);
		}

		public void SetIngameShopContainerToNotNew(IngameShopContainer ingameShopContainer)
		{
			SetBool(IngameShopContainerKey + ingameShopContainer.Id, true);
		}

		public void SetFacebookButton(bool active)
		{
			SetBool(FacebookButtonKey, active);
		}

		public void DisableFacebookConnection()
		{
			// Removes the token, user id and expiry together so that IsConnectedToFacebook reports
			// false afterwards.
			PlayerPrefs.DeleteKey(FacebookTokenKey);
			PlayerPrefs.DeleteKey(FacebookUserIdKey);
			PlayerPrefs.DeleteKey(FacebookExpirationKey);
		}

		public void SetFaceBookConnection(AccessToken token)
		{
			// A null token clears the stored connection instead of writing empty strings.
			if (token == null)
			{
				DisableFacebookConnection();
				return;
			}

			PlayerPrefs.SetString(FacebookTokenKey, token.TokenString);
			PlayerPrefs.SetString(FacebookUserIdKey, token.UserId);
			SetDate(FacebookExpirationKey, token.ExpirationTime);
		}

		public AccessToken GetFacebookAccessToken()
		{
			// Without a stored token string there is nothing to rebuild, so null is returned.
			if (!IsConnectedToFacebook())
			{
				return null;
			}

			// The token is rebuilt from the stored parts. A missing or unparsable expiry becomes
			// DateTime.MinValue, and the last two constructor arguments are passed as null.
			return new AccessToken(PlayerPrefs.GetString(FacebookTokenKey), GetFacebookUserId(), GetDate(FacebookExpirationKey) ?? DateTime.MinValue, null, null);
		}

		public string GetFacebookUserId()
		{
			// The default is null when no user id is stored.
			return PlayerPrefs.GetString(FacebookUserIdKey, null);
		}

		public bool IsConnectedToFacebook()
		{
			// The connection state depends only on the token string: a stored non-empty token
			// counts as connected, even when it has expired.
			return !string.IsNullOrEmpty(PlayerPrefs.GetString(FacebookTokenKey));
		}

		public void SetSocialButton(bool active)
		{
			SetBool(SocialButtonKey, active);
		}

		public void DisableSocialConnection()
		{
			SetBool(SocialConnectionKey, false);
		}

		public void EnableSocialConnection()
		{
			SetBool(SocialConnectionKey, true);
		}

		public bool HasFailedSocialLogin()
		{
			// SocialConnection defaults to true, so a login only counts as failed after
			// DisableSocialConnection has stored false.
			return !GetBool(SocialConnectionKey, true);
		}

		public void SetGuestAuth(GuestAuth guestAuth)
		{
			SetObject(GuestAuthKey, guestAuth);
		}

		public GuestAuth GetGuestAuth()
		{
			return GetObject<GuestAuth>(GuestAuthKey);
		}

		public void SetUser(User user)
		{
			SetObject(UserKey, user);
		}

		public User GetUser()
		{
			return GetObject<User>(UserKey);
		}

		public bool IsMusicMuted()
		{
			return GetBool(MusicMutedKey, false);
		}

		public bool IsSoundMuted()
		{
			return GetBool(SoundMutedKey, false);
		}

		public void MuteMusic(bool value)
		{
			SetBool(MusicMutedKey, value);
		}

		public void MuteSound(bool value)
		{
			SetBool(SoundMutedKey, value);
		}

		public bool IsNotificationSendingEnabled()
		{
			// Notifications are off until they are explicitly enabled.
			return GetBool(NotificationsKey, false);
		}

		public void EnableNotifications(bool value = true)
		{
			SetBool(NotificationsKey, value);
		}

		public DateTime? GetLastNotificationRequestDate()
		{
			return GetDate(LastNotificationRequestKey);
		}

		public void UpdateLastNotificationRequestDate()
		{
			// Stores local midnight of the current day, not the exact time.
			SetDate(LastNotificationRequestKey, DateTime.Today);
		}

		public void InvalidateLastNotificationRequestDateForTesting()
		{
			PlayerPrefs.DeleteKey(LastNotificationRequestKey);
		}

		public int GetNotificationRequestIntervalIndex()
		{
			// The interval index defaults to 0 when it has never been set.
			return PlayerPrefs.GetInt(NotificationIntervalKey, 0);
		}

		public void SetNotificationRequestIntervalIndex(int index)
		{
			PlayerPrefs.SetInt(NotificationIntervalKey, index);
		}

		public void SetSpielberichtToShowAtStart(Guid id)
		{
			PlayerPrefs.SetString(SpielberichtAtStartKey, id.ToString());
		}

		public Guid GetSpielberichtIdToShowAtStart()
		{
			Guid id;
			// A missing or unparsable value gives Guid.Empty, so callers should treat Guid.Empty
			// as "nothing to show".
			return Guid.TryParse(PlayerPrefs.GetString(SpielberichtAtStartKey), out id) ? id : Guid.Empty;
		}

		public void SetTimeToForceShowSpielberichtAtStart(DateTime? dateTime)
		{
			// Null removes the key, so GetTimeToForceShowSpielberichtAtStart then returns null.
			if (dateTime.HasValue)
			{
				SetDate(ForceSpielberichtAtStartKey, dateTime.Value);
			}
			else
			{
				PlayerPrefs.DeleteKey(ForceSpielberichtAtStartKey);
			}
		}

		public DateTime? GetTimeToForceShowSpielberichtAtStart()
		{
			return GetDate(ForceSpielberichtAtStartKey);
		}

		public void SetServerUrl(string serverUrl)
		{
			PlayerPrefs.SetString(ServerUrlKey, serverUrl);
		}

		public string GetServerUrl()
		{
			// A URL that was never set reads as an empty string.
			return PlayerPrefs.GetString(ServerUrlKey);
		}

		public void SetServerProxyUrl(string serverProxyUrl)
		{
			PlayerPrefs.SetString(ServerProxyUrlKey, serverProxyUrl);
		}

		public string GetServerProxyUrl()
		{
			return PlayerPrefs.GetString(ServerProxyUrlKey);
		}

		public void SetAssetBundleUrl(string assetBundleUrl)
		{
			PlayerPrefs.SetString(AssetBundleUrlKey, assetBundleUrl);
		}

		public string GetAssetBundleUrl()
		{
			return PlayerPrefs.GetString(AssetBundleUrlKey);
		}

		public DataPackage GetDataPackage()
		{
			return GetObject<DataPackage>(DataPackageKey);
		}

		public void SetDataPackage(DataPackage datapackage)
		{
			SetObject(DataPackageKey, datapackage);
		}

		public string GetSelectedLanguage()
		{
			return PlayerPrefs.GetString(SelectedLanguageKey);
		}

		public void SetSelectedLanguage(string value)
		{
			PlayerPrefs.SetString(SelectedLanguageKey, value);
		}

		public void ResetPlayerPrefs()
		{
			// This deletes every PlayerPrefs key of the app, including keys that this class does
			// not define.
			PlayerPrefs.DeleteAll();
		}

		public void SetCurrencyExchangeRates(CurrencyExchange currencyExchange)
		{
			SetObject(CurrencyExchangeKey, currencyExchange);
		}

		public CurrencyExchange GetCurrencyExchangeRates()
		{
			return GetObject<CurrencyExchange>(CurrencyExchangeKey);
		}

		public void SetLocaDebug(bool isOn)
		{
			SetBool(LocaDebugKey, isOn);
		}

		public bool IsLocaDebug()
		{
			return GetBool(LocaDebugKey, false);
		}

		public void OverrideDeviceId(string id)
		{
			// Replaces the stored guest auth with one built from the given id.
			SetGuestAuth(new GuestAuth(id));
		}

		private static bool GetBool(string key, bool defaultValue)
		{
			// Any stored int other than 1 reads as false; the default only applies when the key is
			// absent.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		private static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		private static DateTime? GetDate(string key)
		{
			DateTime date;
			// Round-trip parsing with invariant culture restores the value and the Kind that
			// SetDate wrote. A missing or malformed string gives null.
			return DateTime.TryParse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date) ? date : (DateTime?)null;
		}

		private static void SetDate(string key, DateTime date)
		{
			// The "o" format is the ISO 8601 round-trip form, which keeps the DateTime's Kind so
			// that GetDate can read it back exactly.
			PlayerPrefs.SetString(key, date.ToString("o", CultureInfo.InvariantCulture));
		}

		private static T GetObject<T>(string key) where T : class
		{
			var json = PlayerPrefs.GetString(key);
			// An absent key reads as an empty string, so it returns null without calling the
			// serializer.
			return string.IsNullOrEmpty(json) ? null : IoC.Get<IJSONSerializer>().GetObject<T>(json);
		}

		private static void SetObject<T>(string key, T value) where T : class
		{
			// A null object deletes the key, which makes a later GetObject return null.
			if (value == null)
			{
				PlayerPrefs.DeleteKey(key);
				return;
			}

			PlayerPrefs.SetString(key, IoC.Get<IJSONSerializer>().GetJSON(value));
		}
	}
}
