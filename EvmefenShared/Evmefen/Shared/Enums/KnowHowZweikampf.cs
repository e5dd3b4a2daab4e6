/*
 * Know-how comparison in a duel: advantage, disadvantage, equal or empty.
 */
namespace Evmefen.Shared.Enums
{
    public enum KnowHowZweikampf
    {
        Vorteil,
        Nachteil,
        Gleich,
        Leer
    };
}
