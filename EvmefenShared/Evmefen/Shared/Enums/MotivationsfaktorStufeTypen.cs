/*
 * Motivation factor levels, low to high, plus a Cheat level.
 */
namespace Evmefen.Shared.Enums {
    public enum MotivationsfaktorStufeTypen {
        Niedrig,
        Mittel,
        Hoch,
        Cheat
    }
}
