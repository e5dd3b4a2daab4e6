/*
 * Per-game rewards in XP and cash, plus the Frische cost.
 */
namespace Evmefen.Shared.Entities
{
    public class SpielKonfiguration
    {
        public int XpProSpiel { get; set; }

        public int CashProSpiel { get; set; }

        public int FrischeKosten { get; set; }
    }
}
