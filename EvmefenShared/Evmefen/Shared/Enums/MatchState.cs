/*
 * Lifecycle of a match: not started, running, finished.
 */
namespace Evmefen.Shared.Enums {
    public enum MatchState {
        NotStarted,
        Running,
        Finished
    }
}
