/*
 * Holds a Facebook access token and converts it to and from FacebookAuthJsonObject, its
 * plain-field serializable form. GuestAuthJsonObject carries a device ID in the same plain-field
 * form.
 */
using System;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.Authorization
{
    [Serializable]
    public class FacebookAuth
    {

        public FacebookAuth ()
        {
        }

        public FacebookAuth (string accessToken) : this()
        {
            AccessToken = accessToken;
        }

        /// <summary>
        /// Copies only the token, and a null jsonObject throws NullReferenceException.
        /// </summary>
        public FacebookAuth (FacebookAuthJsonObject jsonObject)
        {
            AccessToken = jsonObject.AccessToken;
        }

        public string AccessToken { get; set; }

        public FacebookAuthJsonObject GetJsonObject ()
        {
            FacebookAuthJsonObject jsonObject = new FacebookAuthJsonObject ();
            jsonObject.AccessToken = AccessToken;

            return jsonObject;
        }

        public override string ToString ()
        {
            return string.Format ("AccessToken: {0}", CheckString (AccessToken));
        }

        /// <summary>
        /// Null and empty tokens both print as the text null, so ToString cannot tell them apart.
        /// </summary>
        private string CheckString (string input)
        {
            return string.IsNullOrEmpty (input) ? "null" : input;
        }
    }

    [Serializable]
    public class FacebookAuthJsonObject
    {
        public string  AccessToken;
    }

    [Serializable]
    public class GuestAuthJsonObject
    {
        public string DeviceID;
    }
}
