/*
 * Defines the startup steps that AppStartWorkflow runs side by side on the loading screen. Each
 * command waits by name for the steps it needs, times itself from startTime, and ends by setting
 * IsDone, often from a callback of an initialisation or login service. The asset bundle step loads
 * the bundles listed in the manifest and turns progress messages into its percentage. The player
 * caching and login steps report progress through callbacks. Login waits for Facebook, server info
 * and social setup; in-app purchases wait for login; player caching waits for asset bundles,
 * server info and login.
 */
namespace Evmefen.Prilaza.Application.AppStart.Commands
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using AssetBundles;
	using Facebook.Unity;
	using Evmefen.Prilaza.Application.AppStart;
	using Evmefen.Prilaza.Domain;
	using Evmefen.Prilaza.Domain.Repositories;
	using Evmefen.Prilaza.Domain.Repositories.Contracts;
	using Evmefen.Prilaza.Platform.Logging.Events;
	using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
	using Evmefen.Prilaza.Presentation;
	using Evmefen.Prilaza.Presentation.AvatarSystem;
	using Evmefen.Prilaza.Presentation.Features.Bootstrap;
	using Evmefen.Framework.Platform;
	using Evmefen.Framework.Platform.EventSystem;
	using Evmefen.Framework.Platform.Payment;
	using Evmefen.Framework.Platform.SocialMedia;
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.InversionOfControl;
	using Evmefen.Shared.PublishSubscribe;
	using UnityEngine;
	public class AssetBundleAppStartCommand : AppStartCommand
	{
		#region constructors

		/// <summary>
		/// This constant hides the inherited Name property inside the class and is the value the
		/// base constructor stores, so dependency waits can refer to
		/// AssetBundleAppStartCommand.Name.
		/// </summary>
		public const string Name = "AssetBundleCommand";
		public AssetBundleAppStartCommand() : base(Name, false)
		{
			this.IsAssetbundleCommand = true;
			this.BucketCount = 100;
		}
		#endregion constructors

		#region public methods
		/// <summary>
		/// Number of bundles not yet cached when Execute started. AppStartWorkflow reports assets
		/// as loaded only when this is above zero.
		/// </summary>
		public int TotalBundleCountToDownload;
		public int DownloadedBundleCount;
		public decimal AssetbundleProgress;
		/// <summary>
		/// Handles progress messages while Execute is subscribed; messages that arrive after the
		/// command reaches 100 are ignored.
		/// </summary>
		private void AssetbundlesProgress(AssetbundleProgressInfo progressInfo)
		{
			if (this.FinishedPercentage == 100)
			{
				return;
			}

			//Assetbundle progress is only being downloaded 
			foreach (string key in progressInfo.Progresses.Keys)
			{
				// Only bundle names already in the manifest map are updated, and a bundle that has
				// reached 1 keeps that value.
				if (assetbundleProgress.ContainsKey(key) && assetbundleProgress[key] < 1)
				{
					assetbundleProgress[key] = progressInfo.Progresses[key];
				}
			}

			// Bar progress is the mean of all bundle progresses times 100: with four bundles at 1,
			// 1, 0.5 and 0, it is 2.5 / 4 * 100 = 62.5. AssetbundleProgress is the largest
			// progress among unfinished bundles (50 in that example), or 0 when all are finished.
			decimal barProgres = Convert.ToDecimal((assetbundleProgress.Sum(x => x.Value) / (float)assetbundleProgress.Count) * 100f);
			this.AssetbundleProgress = Convert.ToDecimal((assetbundleProgress.Max(x => x.Value < 1 ? x.Value : 0) * 100f));
			// A full 100 is not written here, so completion goes only through the IsDone setter in
			// Execute, which also records the time and deregisters.
			if (barProgres != 100)
			{
				this.FinishedPercentage = barProgres;
			}

		}

		/// <summary>
		/// Static, so a later run of this command in the same process skips loading and finishes at
		/// once. The progress map is shared the same way.
		/// </summary>
		private static bool assetbundlesAlreadyLoaded = false;
		private static Dictionary<string, float> assetbundleProgress;
		public override IEnumerator Execute()
		{
			IPublishSubscribe publishSubscribeSystem = IoC.Get<IPublishSubscribe>();

			this.startTime = Time.time;

			if (assetbundlesAlreadyLoaded == false)
			{
				if (AssetBundleManager.AssetBundleManifestObject == null)
				{
					AssetBundleLoadManifestOperation operation = AssetBundleManager.Initialize();
					yield return SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(operation);
				}

				string[] allBundles = AssetBundleManager.AssetBundleManifestObject.GetAllAssetBundles();

				assetbundleProgress = allBundles.ToDictionary(x => x, y => 0f);

				// Bundles are split by whether the version matching the manifest's hash is in the
				// cache.
				List<string> bundlesFromServerNotCached = allBundles.Where(x => Caching.IsVersionCached(x, AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(x)) == false).ToList();
				List<string> bundlesFromServerIsAlreadyCached = allBundles.Where(x => Caching.IsVersionCached(x, AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(x)) ).ToList();

				// Unsubscribing first under the same type name keeps a single progress handler
				// even when this code runs again.
				publishSubscribeSystem.Unsubscribe<AssetbundleProgressInfo>(GetType().Name);
				publishSubscribeSystem.Subscribe<AssetbundleProgressInfo>(GetType().Name, AssetbundlesProgress);

				this.TotalBundleCountToDownload = bundlesFromServerNotCached.Count;
				// Uncached bundles load one after another, each yield waiting for its load. Only
				// these bundles count toward DownloadedBundleCount, and a load error notifies an
				// HTTP error.
				foreach (string localBundleName in bundlesFromServerNotCached)
				{
					string bundleName = localBundleName;
					yield return AssetBundleManager.LoadAssetBundle(bundleName, (LoadedAssetBundle assetbundle) =>
					{
						this.DownloadedBundleCount++;
						IoC.Get<IEventSystem>().Notify(new AssetBundleLoadedEvent
						{
							AssetBundleName = bundleName
						});
					}, (string error) =>
					{
						IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
					});
				}

				// Already cached bundles are loaded after the downloads, without counting as
				// downloads.
				foreach (string localBundleName in bundlesFromServerIsAlreadyCached)
				{
					string bundleName = localBundleName;
					yield return AssetBundleManager.LoadAssetBundle(bundleName, (LoadedAssetBundle assetbundle) =>
					{
						IoC.Get<IEventSystem>().Notify(new AssetBundleLoadedEvent
						{
							AssetBundleName = bundleName
						});
					}, (string error) =>
					{
						IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
					});
				}
			assetbundlesAlreadyLoaded = true;
			}

			publishSubscribeSystem.Unsubscribe<AssetbundleProgressInfo>(GetType().Name);
			this.IsDone = true;
			yield return this.WaitForIsDone();
		}

		#endregion public methods
	}

	public class InAppPurchaseStartCommand : AppStartCommand
	{
		#region public properties

		#endregion public properties
		#region constructors
		public const string Name = "InitializeInAppPurchaseStartCommand";

		/// <summary>
		/// Initializes a new instance of the <see cref="InAppPurchaseStartCommand"/> class.
		/// </summary>
		public InAppPurchaseStartCommand() : base(Name, false)
		{
			this.BucketCount = 10;
		}

		#endregion constructors

		#region public methods

		public override IEnumerator Execute()
		{
			yield return this.WaitForDependencies(LoginAppStartCommand.Name);

			this.startTime = Time.time;
			IInAppPaymentManager iapmanager = IoC.Get<IInAppPaymentManager>();

			// Initialisation is started only when needed, with an empty callback. IsDone is set
			// right after the call, without waiting for initialisation to complete.
			if (iapmanager.IsInitialized == false)
			{
				iapmanager.Initialize(() => { });
			}

			this.IsDone = true;
			yield return this.WaitForIsDone();
		}

		#endregion public methods

	}

	public class InitializeFacebookAppStartCommand : AppStartCommand
	{
		#region constructors
		public const string Name = "InitializeFacebookCommand";

		/// <summary>
		/// Initializes a new instance of the <see cref="InitializeFacebookAppStartCommand"/> class.
		/// </summary>
		public InitializeFacebookAppStartCommand() : base(Name, false)
		{
			this.BucketCount = 10;
		}
		#endregion constructors

		#region public methods

		public override IEnumerator Execute()
		{
			this.startTime = Time.time;
			Debug.Log("InitializeFacebookCommand startTime: " + this.startTime);
			IFacebook facebook = IoC.Get<IFacebook>();

			if (facebook.IsInitialized() == false)
			{
				// Completion comes from the init callback; until it runs, WaitForIsDone keeps the
				// command waiting.
				facebook.Init(new InitDelegate(() =>
				{
					this.IsDone = true;
				}), null, null);
			}
			else
			{
				this.IsDone = true;
			}

			yield return this.WaitForIsDone();
		}

		#endregion public methods
	}
	public class InitializeSocialAppStartCommand : AppStartCommand
	{
		#region constructors
		public const string Name = "InitializeSocialCommand";
		public InitializeSocialAppStartCommand() : base(Name, false)
		{
			this.BucketCount = 10;
		}
		#endregion constructors

		#region public methods

		public override IEnumerator Execute()
		{
			this.startTime = Time.time;

			Debug.Log("InitializeSocialAppStartCommand");
			ISocialPrilaza social = IoC.Get<ISocialPrilaza>();

			if (social.IsInitialized == false)
			{
				// Done comes from the init callback, or at once when the social service is already
				// initialised.
				social.Init(() =>
				{
					this.IsDone = true;
				});
			}
			else
			{
				this.IsDone = true;
			}

			yield return this.WaitForIsDone();
		}

		#endregion public methods
	}

	public class KickerGenerierungAppStartCommand : AppStartCommand
	{
		#region constructors
		public const string Name = "KickerGenerierungCommand";

		/// <summary>
		/// Initializes a new instance of the <see cref="KickerGenerierungAppStartCommand"/> class.
		/// </summary>
		public KickerGenerierungAppStartCommand() : base(Name, false)
		{
			this.BucketCount = 20;
		}
		#endregion constructors

		#region public methods

		public override IEnumerator Execute()
		{
			yield return this.WaitForDependencies(AssetBundleAppStartCommand.Name, ServerInfoAppStartCommand.Name, LoginAppStartCommand.Name);

			this.startTime = Time.time;

			IList<Fussballspieler> team = IoC.Get<IFussballspielerRepository>().GetAll();
			yield return SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine(SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler(team.ToArray(), false, () =>
			{
				this.IsDone = true;
			}, (int currentKickerIndex) =>
			{
				// Progress is the floored share of players processed: index 3 of 12 gives 25. The
				// completion callback, not this one, marks the command done.
				this.FinishedPercentage = (int)Mathf.Floor(100f * (currentKickerIndex / (float)team.Count));
			}));

			yield return this.WaitForIsDone();
		}

		#endregion public methods

	}

	public class LoginAppStartCommand : AppStartCommand
	{
		#region constructors
		public const string Name = "LoginCommand";

		/// <summary>
		/// Initializes a new instance of the <see cref="LoginAppStartCommand"/> class.
		/// </summary>
		public LoginAppStartCommand() : base(Name, false)
		{
			this.BucketCount = 10;
		}
		#endregion constructors

		#region public methods

		public override IEnumerator Execute()
		{
			yield return this.WaitForDependencies(InitializeFacebookAppStartCommand.Name, ServerInfoAppStartCommand.Name, InitializeSocialAppStartCommand.Name);

			this.startTime = Time.time;

			IEventSystem eventSystem = IoC.Get<IEventSystem>();
			IoC.Get<ILoginRepository>().Login((ConnectResult result) =>
			{
				// Any result other than Connected raises the guest-login failure popup and leaves
				// the command unfinished, so the loading screen keeps waiting.
				if (result == ConnectResult.Connected)
				{
					Debug.Log("Login: LoginAppStartCommand: Login Successful");
					this.IsDone = true;
				}
				else
				{
					eventSystem.Notify(BootstrapEvents.ShowPopupForGuestLoginFail);
				}
			}, (decimal progress) =>
			{
				// Progress reports after completion are ignored so they cannot lower the finished
				// 100.
				if (this.IsDone == false)
				{
					this.FinishedPercentage = progress;
				}
			});

			yield return this.WaitForIsDone();
		}

		#endregion public methods
	}
}
