/*
 * Outcome of a connect attempt: connected, disconnected or failure.
 */
namespace Evmefen.Shared.Enums {

    public enum ConnectResult {
        Connected,
        Disconnected,
        Failure
    }

}
