/*
 * Visibility state of an item: Unlocked, Locked or Hidden.
 */
namespace Evmefen.Shared.Entities {
    public enum ItemStatus {
        Unlocked,
        Locked,
        Hidden
    }

}
