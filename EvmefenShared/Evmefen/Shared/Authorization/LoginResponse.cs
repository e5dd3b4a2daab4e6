/*
 * Result of a login: the login type used, the error code, the context and a guest id, with a
 * ToString for logging.
 */
using System;

using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Authorization {
    public class LoginResponse {
        public LoginResponse(LoginType loginType, LoginError loginError, LoginContext loginContext, string guestId) {
            LoginType = loginType;
            LoginError = loginError;
            LoginContext = loginContext;
            GuestId = guestId;
        }

        public LoginType LoginType { get; set; }
        public LoginError LoginError { get; set; }
        public LoginContext LoginContext { get; set; }

        public string GuestId { get; set; }

        /// <summary>
        /// A null LoginContext prints a placeholder instead of SupportId rather than throwing; a
        /// null GuestId prints as empty text.
        /// </summary>
        public override string ToString() {
            return String.Format("{{LoginResponse: LoginType: {0}, LoginError: {1}, SupportId: {2}, Guest id: {3}}}", LoginType, LoginError,
                LoginContext != null ? LoginContext.SupportId : "LoginContext is null",
                GuestId);
        }
    }
}
