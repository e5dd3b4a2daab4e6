/*
 * Card in a match: none, or yellow or red for attacker or defender.
 */
namespace Evmefen.Shared.Enums
{
    public enum KartenTyp
    {
        KeineKarte,
        AngreiferGelbeKarte,
        AngreiferRoteKarte,
        VerteidigerGelbeKarte,
        VerteidigerRoteKarte
    }
}
