/*
 * Social platform for devices without one: no one is ever signed in, and every callback answers at
 * once with a failure or false. Because IsAuthenticated is false, the base class never reports or
 * shows achievements.
 */
using System;
using Evmefen.Shared.Authorization;

namespace Evmefen.Framework.Platform.SocialMedia
{
    /// <summary>
    /// The social platform where the device has none: nobody is signed in.
    /// </summary>
    public class SocialPrilazaStandalone : SocialPrilaza
    {
        public override bool IsAuthenticated
        {
            get { return false; }
        }

        public override void Init(Action callback)
        {
            // Initialisation completes synchronously, and the callback runs before Init returns.
            this.IsInitialized = true;
            callback();
        }

        public override void Login(Action<bool, string> loginCallback, bool silent = false)
        {
            // Login always fails, and the message explains why.
            loginCallback(false, "No social platform on this device");
        }

        public override void SignOut()
        {
        }

        public override void GetSocialClientEnabled(Action<bool> resultCallback)
        {
            resultCallback(false);
        }

        public override string GetSignature()
        {
            return string.Empty;
        }

        public override SocialAuth CreateAuth()
        {
            // No auth can be built, so callers get null.
            return null;
        }

        public override void IsLoggedIn(Action<bool> resultCallback)
        {
            resultCallback(false);
        }
    }
}
