/*
 * Reward type for league promotion, relegation or staying up, or None.
 */
namespace Evmefen.Shared.Enums {
    public enum BelohnungsTyp {
        None,
        LigaAufstieg,
        LigaAbstieg,
        LigaKlassenerhalt

    }
}
