/*
 * AppStart and InGame equal Singleton and Create equals AlwaysNew, so they compare equal.
 */
namespace Evmefen.Shared.InversionOfControl {
    public enum IoCLifespan {
        Singleton,
        AlwaysNew,
        AppStart = Singleton,
        InGame = Singleton,
        Create = AlwaysNew
    }
}
