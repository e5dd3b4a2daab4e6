/*
 * Outcome of a social platform connect attempt, including AlreadyConnected.
 */
namespace Evmefen.Shared.Enums {

    public enum SocialConnectResult {
        Connected,
        Disconnected,
        Failure,
        AlreadyConnected
    }
}
