/*
 * The three know-how kinds, Kraft 0, Technik 1, Psychologie 2.
 */
namespace Evmefen.Shared.Enums {
    public enum KnowHow {
        Kraft = 0,
        Technik,
        Psychologie
    }
}
