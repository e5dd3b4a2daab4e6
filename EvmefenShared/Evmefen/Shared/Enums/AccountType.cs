/*
 * Account kinds; Administrator is -1, Device 0, then Facebook 1, GameCenter 2, Social 3.
 */
namespace Evmefen.Shared.Enums {
    public enum AccountType {
        Administrator = -1,
        Device = 0,
        Facebook,
        GameCenter,
        Social
    }
}
