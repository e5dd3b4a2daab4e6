namespace Evmefen.Shared.InversionOfControl {
    public enum IoCLifespan {
        Singleton,
        AlwaysNew
    }
}
