/*
 * Player talent tiers, ascending from Wenig at 0 to Riesig at 4.
 */
namespace Evmefen.Shared.Enums {
    public enum FussballspielerTalentStufe {
        Wenig = 0,
        Mittel,
        Gross,
        SehrGross,
        Riesig
    }
}
