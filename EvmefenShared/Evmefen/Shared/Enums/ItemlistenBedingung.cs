/*
 * Item-list condition kinds. Keine is zero, so it is the default.
 */
namespace Evmefen.Shared.Enums
{
    public enum ItemlistenBedingung
    {
        Keine,
        Gebaeude,
        ClubLevel,
    }
}
