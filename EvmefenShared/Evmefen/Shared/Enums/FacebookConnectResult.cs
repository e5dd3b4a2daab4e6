/*
 * Facebook connect outcome, with AlreadyConnected beyond the general ConnectResult values.
 */
namespace Evmefen.Shared.Enums {

    public enum FacebookConnectResult {
        Connected,
        Disconnected,
        Failure,
        AlreadyConnected
    }
}
