/*
 * None is 0, so default(NotificationType) is None, and GratisLootbox is 1.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public enum NotificationType
    {
        None,
        GratisLootbox
    }
}
