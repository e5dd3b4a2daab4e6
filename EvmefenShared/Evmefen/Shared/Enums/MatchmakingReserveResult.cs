/*
 * Result of reserving a match; Ok or one of four error cases.
 */
namespace Evmefen.Shared.Enums {
    public enum MatchmakingReserveResult
    {
        Ok,
        ErrorAlreadyReserved,
        ErrorUserIdAreSame,
        ErrorUserIdIsZero,
        ErrorPrepareMatch
    }
}
