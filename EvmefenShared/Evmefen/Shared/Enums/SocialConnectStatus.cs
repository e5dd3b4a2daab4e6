namespace Evmefen.Shared.Enums {
    /// <summary>
    ///     Provides detail infos about the current login state of the LoginManager.
    /// </summary>
    public enum SocialConnectStatus {
        /// <summary>
        ///     Default state. No connection to any Network and no internal login valid
        /// </summary>
        NoConnection,

        /// <summary>
        ///     LoginManager is ok (server has been successfully contacted once) and we are logged in.
        /// </summary>
        ConnectionLogedIn,

        /// <summary>
        ///     LoginManager is ok (server has been successfully contacted once), but we are not logged in right now.
        ///     Still, a login token might be pending
        /// </summary>
        ConnectionLogedOut,
    }
}
