/*
 * Result of setting a club name: Ok or the reason it was rejected.
 */
namespace Evmefen.Shared.Enums {
    public enum SetClubnameResult {
        Ok,
        ErrorExists,
        ErrorTooShort,
        ErrorTooLong,
        ErrorInvalidCharacter,
        ErrorClublevelTooLow,
        ErrorNameAlreadySet,
    }
}
