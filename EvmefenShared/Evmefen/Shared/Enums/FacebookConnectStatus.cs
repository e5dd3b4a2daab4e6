/*
 * Facebook connection state: none, logged in or logged out.
 */
namespace Evmefen.Shared.Enums {

    public enum FacebookConnectStatus {
        NoConnection,
        ConnectionLogedIn,
        ConnectionLogedOut
    }
}
