/*
 * Achievements for reaching club levels 2, 5, 10, 15 and 20.
 */
namespace Evmefen.Shared.Enums {
    public enum Achievements {
        ClublevelReached2,
        ClublevelReached5,
        ClublevelReached10,
        ClublevelReached15,
        ClublevelReached20
    }
}
