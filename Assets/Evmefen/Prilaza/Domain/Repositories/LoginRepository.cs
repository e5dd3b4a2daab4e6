/*
 * Signs the player in to the backend and links Facebook and social platform accounts, all through
 * chained asynchronous callbacks. Login runs a fixed chain: obtain or create a guest id, try an
 * optional Facebook token, try an optional social sign-in, then send a combined LoginCommand
 * through the command pipeline, retrying without the failing sources if the backend rejects them.
 * A successful response fills many repository caches from the login context and reports success
 * only once the login queue manager signals that all queues completed. Static fields keep the last
 * login type and a resume guard so that HandleResume can recheck the social session when the app
 * comes back to the foreground.
 */
using System;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Facebook.Unity;
using Evmefen.Prilaza.Application;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.IronSourcePlattform;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Command;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using Evmefen.Prilaza.Network.Commands.Login;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Platform.SocialMedia;
using Evmefen.Framework.Platform.ThirdParty.Amplitude;
using Evmefen.Shared;
using Evmefen.Shared.Enums;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class LoginRepository : ILoginRepository
    {
        #region Fields
    
        /// <summary>
        /// Set only in AfterLogin from a response that carries a login context; HandleResume reads
        /// its flags to decide which sessions to recheck. Being static, it is shared by every
        /// instance.
        /// </summary>
        private static LoginType loginType;
        /// <summary>
        /// True while a social sign-in is in progress (ConnectToSocial, or the guest-upgrade check
        /// in HandleResume), so that resumes caused by returning from that sign-in are ignored.
        /// </summary>
        private static bool preventOnResume;

        /// <summary>
        /// The four resume callbacks are created lazily on the first resume and then reused, so
        /// every later HandleResume passes the same delegate instances to HandleSocial.
        /// </summary>
        private static Action<SocialAuth> handleSocialSuccessCallbackResume;
        private static Action handleSocialFailureCallbackResume;
        private static Action<SocialAuth> handleSocialSuccessCallbackAddGuestOnResume;
        private static Action handleSocialFailureCallbackAddGuestOnResume;
    
        #endregion

        #region Properties
    
        /// <summary>
        /// Resolved from IoC on every access rather than cached, so each use reads whatever
        /// instance is registered at that moment.
        /// </summary>
        private IPritatorPlayerPrefs PlayerPrefs
        {
            get { return IoC.Get<IPritatorPlayerPrefs>(); }
        }

        private ISocialPrilaza Social
        {
            get { return IoC.Get<ISocialPrilaza>(); }
        }

        private IFacebook Facebook
        {
            get { return IoC.Get<IFacebook>(); }
        }
        #endregion
        
        #region Public Methods

        /// <summary>
        /// Links a Facebook account to the current player. A missing token, or a token for a
        /// different Facebook user than the one already stored, yields Failure. On Connected the
        /// token is saved and a reboot is requested instead of invoking the callback, so the caller
        /// only hears back for the other results.
        /// </summary>
        public void ConnectToFacebook(Action<FacebookConnectResult> callback)
        {
            GetFacebookAccessToken(accessToken =>
            {
                if (accessToken == null)
                {
                    Debug.Log("Facebook: Loginrepo: Connect: AccessToken is null");
                    callback.Invoke(FacebookConnectResult.Failure);
                    return;
                }

                var prefs = IoC.Get<IPritatorPlayerPrefs>();
                var preExistingFacebookUserId = prefs.GetFacebookUserId();
                // Example: stored user id "A" and a token for user "B" is rejected and logged out;
                // an empty stored id accepts any user.
                if (!string.IsNullOrEmpty(preExistingFacebookUserId) &&
                    preExistingFacebookUserId != accessToken.UserId)
                {
                    // We are already connected to another facebook user id
                    Debug.LogError("This account is already bind to another facebook account.");
                    IoC.Get<IFacebook>().Logout();
                    callback.Invoke(FacebookConnectResult.Failure);
                    return;
                }
                
                Debug.Log("Facebook: Loginrepo: Connect: Start Connecting to facebook.");
                IoC.Get<ICommandPipeline>().Add(new ConnectFacebookCommand(accessToken.TokenString, result =>
                {
                    Debug.Log("Facebook Login: Loginrepo: Got Connect Command back with result: " + result);

                    if (result == FacebookConnectResult.Connected)
                    {
                        IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.FacebookConnected));

                        Debug.Log("Facebook: Loginrepo: Setting Facebook connection in PlayerPrefs");

                        // The token is stored only after the backend confirms the connection, so a
                        // rejected connect leaves the stored Facebook data unchanged.
                        prefs.SetFaceBookConnection(accessToken);
                        IoC.Get<IEventSystem>().Notify(BootstrapEvents.RebootRequired);
                    }
                    else
                    {
                        callback.Invoke(result);	
                    }
                }));
            });
        }

        /// <summary>
        /// Links the platform social account to the current player. Fails at once when the social
        /// client is disabled or the sign-in fails. On Connected, social use is enabled in the
        /// preferences and achievements earned earlier are unlocked, then the callback gets the
        /// backend result.
        /// </summary>
        public void ConnectToSocial(Action<SocialConnectResult> callback)
        {
            Social.GetSocialClientEnabled(status =>
            {
                if (!status)
                {
                    callback.Invoke(SocialConnectResult.Failure);
                    return;
                }
            
                // Set before the sign-in UI appears so the resume it triggers does not start
                // HandleResume's own social checks; it is cleared on both the failure and result
                // paths.
                preventOnResume = true;
                Social.Login((loginResult, error) =>
                {
                    if (!loginResult)
                    {
                        callback.Invoke(SocialConnectResult.Failure);
                        preventOnResume = false;
                        return;
                    }
                
                    // The auth passed to the backend is created only after a successful sign-in,
                    // so it reflects the session just established.
                    IoC.Get<ICommandPipeline>().Add(new ConnectSocialCommand(Social.CreateAuth(), (result =>
                    {
                        Debug.Log("Login 099: Connect Social Command got result: " + result);
                        if (result == SocialConnectResult.Connected)
                        {
                            PlayerPrefs.EnableSocialConnection();
                            IoC.Get<AchievementWorkflow>().UnlockPastAchvievements();
                        }
					
                        callback.Invoke(result);
                        preventOnResume = false;
                    })));
                }, false);
            });
        }

        public void Login(Action<ConnectResult> callback, Action<decimal> progressStepCallback)
        {
            HandleLogin(callback, progressStepCallback);
        }

        /// <summary>
        /// Turns HandleSocial's two callbacks into a single boolean; the auth from the success path
        /// is discarded.
        /// </summary>
        public void IsConnectedToSocial(Action<bool> isConnectedCallback)
        {
            HandleSocial(success =>
            {
                Debug.Log("Login 098: Is Client connected to Social: true");
                isConnectedCallback.Invoke(true);
            }, () =>
            {
                Debug.Log("Login 098: Is Client connected to Social: false");
                isConnectedCallback.Invoke(false);
            });
        }

        /// <summary>
        /// Rechecks sessions when the app resumes, using the flags from the last successful login.
        /// A social login republishes OnResume if the social session is still valid. A guest-only
        /// login checks whether a social session is now available and, if so, requests a reboot so
        /// the next login includes it.
        /// </summary>
        public void HandleResume()
        {
            Debug.Log("Login-Resume 001: Handle Resume start");
            // Skips all work while a social sign-in is running, since that sign-in can itself
            // cause a resume.
            if (preventOnResume)
            {
                return;
            }
            Debug.Log("Login-Resume 002: Handle Resume");
            if (FlagsHelper.HasFlag((int)loginType, (int)LoginType.Social))
            {
                Debug.Log("Login-Resume 003: HasFlag Social");
                if (handleSocialSuccessCallbackResume == null) handleSocialSuccessCallbackResume = (auth) =>
                {
                    Debug.Log("Login-Resume 003-1: Handle Social true");
                    IoC.Get<IPublishSubscribe>().Publish(ResumeEvents.OnResume);
                };
                if (handleSocialFailureCallbackResume == null) handleSocialFailureCallbackResume = () =>
                {
                    Debug.Log("Login-Resume 003-2: Handle Social false");
                };
                HandleSocial(handleSocialSuccessCallbackResume, handleSocialFailureCallbackResume);
            }
            Debug.Log("Login-Resume 004: Handle Resume");

            // Only a guest without the social flag enters this branch, so a login with both flags
            // is handled by the branch above alone.
            if (FlagsHelper.HasFlag((int)loginType, (int)LoginType.Guest) && !FlagsHelper.HasFlag((int)loginType, (int)LoginType.Social))
            {
                Debug.Log("Login-Resume 005: HasFlag Guest not social");
                // Held true until HandleSocial answers, so another resume during this check does
                // nothing; both callbacks clear it.
                preventOnResume = true;
                if (handleSocialSuccessCallbackAddGuestOnResume == null) handleSocialSuccessCallbackAddGuestOnResume = (auth) =>
                {
                    Debug.Log("Login-Resume 005-1: Handle Social true");
                    preventOnResume = false;
                    IoC.Get<IEventSystem>().Notify(BootstrapEvents.RebootRequired);
                };
                if (handleSocialFailureCallbackAddGuestOnResume == null) handleSocialFailureCallbackAddGuestOnResume = () =>
                {
                    Debug.Log("Login-Resume 005-2: Handle Social false");
                    preventOnResume = false;
                };
                HandleSocial(handleSocialSuccessCallbackAddGuestOnResume, handleSocialFailureCallbackAddGuestOnResume);
            }
            
        }
        
        #endregion

        #region Private Methods

        #region Login

        /// <summary>
        /// Runs the stages strictly one after another, each starting inside the previous stage's
        /// callback: guest, then Facebook, then social, then the backend login. A null Facebook or
        /// social auth means that source is left out of the LoginInfo.
        /// </summary>
        private void HandleLogin(Action<ConnectResult> connectCallback, Action<decimal> progressCallback)
        {
            Debug.Log("Login 001: Handle Login start");
            // The progress object is created with 8 steps and shared down into ExecuteLogin, which
            // reports further steps as responses arrive.
            var progress = new Progress(8, progressCallback);
            HandleGuest(guestAuth =>
            {
                Debug.Log("Login 004: Handle Guest Done with auth: " + guestAuth);

                progress.Report();
                
                LoginAttemptFacebook(facebookAuth =>
                {
                    Debug.Log("Login 013: Login Atempt Facebook Done with auth: " + facebookAuth);
                    LoginAttemptSocial(socialAuth =>
                    {
                        Debug.Log("Login 029: Login Atempt Social Done with auth: " + socialAuth);
                        progress.Report();
                        ExecuteLogin(new LoginInfo(socialAuth, facebookAuth, guestAuth), connectCallback, progress);
                        // Runs right after ExecuteLogin returns, without waiting for the backend
                        // response, which reports through its own callback.
                        progress.Report();
                    }, connectCallback);
                }, connectCallback);
            });
        }

        /// <summary>
        /// Yields null when the preferences record no Facebook link. Otherwise it uses a
        /// still-valid token, or logs out and shows the login popup to get a fresh one; a null
        /// token from the popup again yields null.
        /// </summary>
        private void LoginAttemptFacebook(Action<FacebookAuth> resultCallback, Action<ConnectResult> connectCallback)
        {
            Debug.Log("Login 005: Login Atempt to Facebook");
            if (!PlayerPrefs.IsConnectedToFacebook())
            {
                Debug.Log("Login 006: We are not connected to Facebook, so we return to the login process");
                resultCallback.Invoke(null);
                return;
            }
            Debug.Log("Login 006: We have facebook data");
            HandleFacebook(resultCallback, () =>
            {
                Debug.Log("Login 010: Handle Facebook done");
                // Logging out first drops the stale session before the popup starts a new login.
                Facebook.Logout();
                Facebook.FacebookLoginWithPopup((token) =>
                {
                    Debug.Log("Login 012: Facebook login done with token: " + token);

                    if (token == null)
                    {
                        resultCallback.Invoke(null);
                        return;
                    }
                    
                    resultCallback.Invoke(new FacebookAuth(token.TokenString));
                });
            });
        }

        /// <summary>
        /// Never fails the login: a missing social session just yields null so the backend login
        /// goes ahead without it.
        /// </summary>
        private void LoginAttemptSocial(Action<SocialAuth> resultCallback, Action<ConnectResult> connectCallback)
        {
            Debug.Log("Login 015: Login Atempt to Social");
            HandleSocial(auth =>
            {
                Debug.Log("Login 026: Handle Social done with auth: " + auth);
                PlayerPrefs.EnableSocialConnection();
                resultCallback.Invoke(auth);
            }, () =>
            {
                Debug.Log("Login 026: Handle Social done with an error");
                // The social preference is disabled only on the first start; on later starts a
                // temporary sign-in failure keeps a previously enabled preference.
                if (PlayerPrefs.IsFirstStart())
                {
                    PlayerPrefs.DisableSocialConnection();
                }
                resultCallback.Invoke(null);				
            });
        }

        /// <summary>
        /// Calls facebookValidCallback with a usable token or noFacebookCallback otherwise. Both
        /// the SDK state and the stored link must be present before any network call is made.
        /// </summary>
        private void HandleFacebook(Action<FacebookAuth> facebookValidCallback, Action noFacebookCallback)
        {
            Debug.Log("Login 007: Handle Facebook start");
            if (!Facebook.IsInitialized() || !PlayerPrefs.IsConnectedToFacebook())
            {
                Debug.Log("Login 008: Facebook is not initialize or logged in");
                noFacebookCallback.Invoke();
                return;
            }

            // Declared outside the refresh callback and assigned in at most one of the two
            // branches below; still null means neither token qualified.
            AccessToken accessToken = null;
			
            Debug.Log("Login 008: Refresh the Facebook Access Token");
            Facebook.IsLoggedIn(result =>
            {
                if (!result)
                {
                    noFacebookCallback.Invoke();
                    return;
                }
                
                Facebook.RefreshAccessToken(accessTokenResult =>
                {
                    Debug.Log("Login 009: Refresh Access Token done, cancelled: " + accessTokenResult.Cancelled + ", error: " + accessTokenResult.Error);
                    // The refreshed token wins when it has a non-empty string.
                    if (accessTokenResult.AccessToken != null &&
                        !string.IsNullOrEmpty(accessTokenResult.AccessToken.TokenString))
                    {
                        accessToken = accessTokenResult.AccessToken;
                    }
                    else if (AccessToken.CurrentAccessToken != null &&
                             !string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString) &&
                             !accessTokenResult.Cancelled &&
                             string.IsNullOrEmpty(accessTokenResult.Error) &&
                             AccessToken.CurrentAccessToken.ExpirationTime > DateTime.Now)
                    {
                        accessToken = AccessToken.CurrentAccessToken;
                    }
                    if (accessToken == null)
                    {
                        noFacebookCallback.Invoke();
                        return;
                    }
				
                    facebookValidCallback.Invoke(new FacebookAuth(accessToken.TokenString));
                });
            });
        }

        /// <summary>
        /// Succeeds only when the social client is enabled and the player is already signed in; it
        /// never opens a sign-in UI, so it can run silently at login and on resume.
        /// </summary>
        private void HandleSocial(Action<SocialAuth> socialValidCallback, Action noSocialCallback)
        {
            Debug.Log("Login 016: Handle Social");
            Social.GetSocialClientEnabled(status =>
            {
                Debug.Log("Login 021: GetSocialClientEnabled got the result: " + status);
                
                if (!status)
                {
                    noSocialCallback.Invoke();
                    return;
                }

                
                
                Debug.Log("Login 022: social log in");
                Social.IsLoggedIn(result =>
                {
                    Debug.Log("Login 022-1: social log in result " + result);
                    if (result)
                    {
                        socialValidCallback.Invoke(Social.CreateAuth());
                    }
                    else
                    {
                        noSocialCallback.Invoke();
                    }
                });
            });
        }

        /// <summary>
        /// Reuses the stored guest auth when there is one; otherwise creates one from a new GUID
        /// string and saves it before passing it on, so the same id is sent on later starts.
        /// </summary>
        private void HandleGuest(Action<GuestAuth> guestValidCallback)
        {
            Debug.Log("Login 002: Handle Guest start");
            
            if (PlayerPrefs.GetGuestAuth() != null)
            {
                Debug.Log("Login 003: We already have saved guest data so we use them");
                guestValidCallback(PlayerPrefs.GetGuestAuth());
                return;
            }
            
            Debug.Log("Login 003: We have no Data so we generate new guest data");
            var guestAuth = new GuestAuth(Guid.NewGuid().ToString());
            PlayerPrefs.SetGuestAuth(guestAuth);
            guestValidCallback(guestAuth);
        }

        /// <summary>
        /// Sends the combined login. If the backend reports Failed and the response's type flags
        /// include Social or Facebook, those sources are removed and the login is sent once more;
        /// the second response is accepted whatever it holds. A Failed result without those flags
        /// goes straight to AfterLoginResponse.
        /// </summary>
        private void ExecuteLogin(LoginInfo loginInfo, Action<ConnectResult> connectCallback, Progress progress)
        {
            Debug.Log("Login 030: Try to log the user in on the Backend");
            TryLogin(loginInfo,  (response =>
            {
                progress.Report();

                if (response.LoginError == LoginError.Failed)
                {
                    // Example: Failed with flags Guest|Facebook keeps the social data, clears the
                    // Facebook data, publishes a tracking event and retries as guest plus social.
                    if ((response.LoginType & LoginType.Social) != 0 || (response.LoginType & LoginType.Facebook) != 0)
                    {
                        Debug.Log("Login 031: One of the Logins failed: " + response.LoginType);
                        progress.Report();
                        var failedLoginInfo = loginInfo;
                        // Each source is cleared only if it was sent and its flag is set in the
                        // failed response, so sources that were never sent stay untouched.
                        if (loginInfo.SocialData != null && (response.LoginType & LoginType.Social) != 0)
                        {
                            failedLoginInfo.SocialData = null;
                        }
                        if (loginInfo.FacebookData != null && (response.LoginType & LoginType.Facebook) != 0)
                        {
                            failedLoginInfo.FacebookData = null;
                        }
                        var loginFailedProperties =
                            new LoginFailedTrackingProperties(response.LoginType).Init();
                        IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(
                            new AmplitudeEvent(TrackingEvents.LoginProcessSocialLoginFailed, loginFailedProperties));
                        Debug.Log("Login 032: Try the login again without the failing login type");
                        TryLogin(failedLoginInfo, fallbackResponse =>
                        {
                            progress.Report();
                            AfterLoginResponse(fallbackResponse, connectCallback);
                        });
                        return;
                    }
                }
                progress.Report();
                AfterLoginResponse(response, connectCallback);
            }));
        }

        /// <summary>
        /// Stores the guest id returned by the backend, replacing the locally created one, so later
        /// starts use the server's id. A failed AfterLogin becomes ConnectResult.Failure and
        /// success becomes Connected.
        /// </summary>
        private void AfterLoginResponse(LoginResponse response, Action<ConnectResult> connectCallback)
        {
            Debug.Log("Login 033: After Login Response");
            
            IoC.Get<IPritatorPlayerPrefs>().SetGuestAuth(new GuestAuth(response.GuestId));
            AfterLogin(response, success =>
            {
                connectCallback((!success)
                    ? ConnectResult.Failure
                    : ConnectResult.Connected);
            });
        }

        /// <summary>
        /// Queues the login on the command pipeline; the callback runs when the LoginCommand
        /// delivers its LoginResponse.
        /// </summary>
        private void TryLogin(LoginInfo loginInfo, Action<LoginResponse> callback)
        {
            IoC.Get<ICommandPipeline>().Add(new LoginCommand(loginInfo, callback));
        }
        
        /// <summary>
        /// A response without a login context reports false immediately. With a context, it records
        /// the login type, seeds every repository cache from it and starts the IronSource wrapper
        /// with the user id; success is reported only when the login queue manager fires its
        /// all-queues-completed trigger.
        /// </summary>
        private void AfterLogin(LoginResponse response, Action<bool> callback)
        {
            Debug.Log("Login Type: " + response.LoginType);
            
            var loginContext = response.LoginContext;

            
            if (loginContext != null)
            {
                // Set before the caches are filled, so HandleResume decides from the latest
                // successful login; a failed response leaves the previous value.
                loginType = response.LoginType;
                
                Debug.Log("Login 096: Login Context is fine!");
                
                IoC.Get<IAmplitudeLogger>().SetUserId(loginContext.UserId.ToString());
                IoC.Get<IBackendDeltaTimeRepository>().SetCache(loginContext.ServerTimeInUtc);
                IoC.Get<IClublevelRepository>().SetCache(loginContext.FamePunkte);
                IoC.Get<IClubnameRepository>().SetCache(loginContext.TeamName);
                IoC.Get<IInventarRepository>().SetCache(loginContext.Inventar);
                IoC.Get<ITrainingsRepository>().SetCache(loginContext.Trainingsstate.TrainingGebaeude);
                IoC.Get<IResourcesRepository>().SetCache(ResourceType.Euro, loginContext.Cash);
                IoC.Get<IResourcesRepository>().SetCache(ResourceType.PrilazaCoins, loginContext.Coins);
                IoC.Get<IFussballspielerRepository>().SetCache(loginContext.Team);
                IoC.Get<IFussballspielerDefaultAufstellungRepository>().SetCache(loginContext.DefaultMatchplan.Aufstellung);
                IoC.Get<IFussballspielerWeltpokalAufstellungRepository>().SetCache(loginContext.WeltpokalMatchplan.Aufstellung);
                IoC.Get<ISpielsystemDefaultRepository>().SetCache(loginContext.DefaultMatchplan.SpielsystemId);
                IoC.Get<ISpielsystemWeltpokalRepository>().SetCache(loginContext.WeltpokalMatchplan.SpielsystemId);
                IoC.Get<IMainUIRepository>().SetCache(loginContext);
                IoC.Get<IIngameShopRepository>().SetCache(loginContext.IngameShop);
                IoC.Get<IGegenspielerRepository>().SetCache(loginContext.WeltpokalUser.WeltpokalGegenspieler);
                IoC.Get<IUserIdRepository>().UpdateUserId(loginContext.UserId);
                IoC.Get<ISettingsRepository>().SetSupportId(loginContext.SupportId);
                IoC.Get<IVereinsgelaendeRepository>().SetCache(loginContext.Vereinsgelaende);
                IoC.Get<ILigaBelohnungRepository>().SetCache(loginContext.CurrentLigaBelohnung, loginContext.LigaLevel,
                    loginContext.PreviousHistoryEntry);
                IoC.Get<IGebaeudeRepository>().SetCache(loginContext.GebaeudeInstances);
                IoC.Get<ILootboxRepository>().SetCache(loginContext.LootboxStates);
                IoC.Get<IIronSourceWrapper>().Init(loginContext.UserId);
                IoC.Get<IBuildMenuRepository>().SetCache(loginContext.AvailableBaumenuGebaeude);
                IoC.Get<IDefensivTaktikSlotRepository>().SetCache(loginContext.WeltpokalMatchplan.TaktikItemDefensiv);
                IoC.Get<IOffensivTaktikSlotRepository>().SetCache(loginContext.WeltpokalMatchplan.TaktikItemOffensiv);
                IoC.Get<ILigaRepository>().SetCache(loginContext.CurrentLiga, loginContext.PreviousLiga,
                    loginContext.LigaLevel);
                IoC.Get<ILigaSpieltagRepository>().SetCache(loginContext.LigaMatchplan);
                IoC.Get<IItemFreischaltungRepository>().SetCache(loginContext.ItemFreischaltung);
                IoC.Get<ITutorialRepository>().SetCache(loginContext.TutorialProgress);
                IoC.Get<IWeltpokalSpielRepository>().SetCache(loginContext.WeltpokalMatchplan, loginContext.WeltpokalUser.WeltpokalGegenspieler);
                IoC.Get<IWeltpokalRanglisteRepository>().SetCache(loginContext.WeltpokalUser.WeltpokalStufeId);
                IoC.Get<IWeltpokalUserRepository>().SetCache(loginContext.WeltpokalUser);
                IoC.Get<ITrackingRepository>().SetCache(loginContext.Tracking);
                IoC.Get<IKarriereEndeRepository>().SetCache(loginContext.Trainingsstate.TrainingGebaeude);
                // The transfer market cache gets only the offers from the context; its second
                // argument is left null.
                IoC.Get<ITransfermarktRepository>().SetCache(loginContext.TransfermarktAngebote, null);
                IoC.Get<ISpecialOfferRepository>().SetCache(loginContext.SpecialOffers);
                IoC.Get<IPushNotificationsRepository>().SetCache(loginContext.LootboxStates);

                Debug.Log("SupportId: " + IoC.Get<ISettingsRepository>().GetSupportId());

                // The callback is not invoked here; it is handed to the queue manager, so
                // ConnectResult.Connected arrives only after all queues complete.
                IoC.Get<ILoginQueueManager>().SetAllQueuesCompletedTrigger(() => callback(true));
                return;
            }

            Debug.Log("Login Context is not fine!");
            
            callback(false);
        }
        
        #endregion
        
        /// <summary>
        /// Gets a token for ConnectToFacebook. An uninitialized SDK or a player who is not logged
        /// in yields null. When logged in, a refreshed token with a non-empty string is used; a
        /// null refreshed token triggers logout and the popup, whose result goes straight to the
        /// callback and may be null.
        /// </summary>
        private void GetFacebookAccessToken(Action<AccessToken> callback)
        {
            var facebook = IoC.Get<IFacebook>();
            
            if (!facebook.IsInitialized())
            {
                Debug.Log("Not able to initialize facebook!");
                callback(null);
                return;
            }
            
            facebook.IsLoggedIn(result =>
            {
                if (result)
                {
                    facebook.RefreshAccessToken(accessTokenResult =>
                    {
                        if (accessTokenResult.AccessToken != null && !string.IsNullOrEmpty(accessTokenResult.AccessToken.TokenString))
                        {
                            callback(accessTokenResult.AccessToken);	
                        }
                        else if (accessTokenResult.AccessToken == null)
                        {
                            facebook.Logout();
                            facebook.FacebookLoginWithPopup(callback);
                        }
                        else if (AccessToken.CurrentAccessToken != null && !string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString) && !accessTokenResult.Cancelled && string.IsNullOrEmpty(accessTokenResult.Error) && AccessToken.CurrentAccessToken.ExpirationTime > DateTime.Now)
                        {
                            callback(AccessToken.CurrentAccessToken);	
                        }
                        else
                        {
                            facebook.FacebookLoginWithPopup(callback);
                        }
                    });
                }
                else
                {
                    callback(null);
                }
            });
        }

        #endregion
    }
}
