/*
 * Aufstieg screen events. They cover animation starts, tap allowance, Spielerstaerke and Frische
 * increments, a new empty Faehigkeit slot, a new max Frische and Close.
 */
namespace Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg
{
	public enum FussballspielerAufstiegEvents
	{
        StartFaehigkeitGainAnim, StartMaxFrischeGainAnim, StartClublevelBarAnim, StartFrischePulseAnim, StartUiShakeAnim, SetAllowTap, IncrementSpielerstaerke, 
        GainEmptyFaehigkeitSlot, IncrementFrische, SetNewMaxFrische, Close
    }
}
