/*
 * Effects of a Weltpokal outcome, from staying up to unlocking a league.
 */
namespace Evmefen.Shared.Entities.Weltpokal {
    public enum WeltpokelEffektTyp {
        Klassenerhalt,
        Aufstieg,
        Meister,
        LigaFreischaltung
    }
}
