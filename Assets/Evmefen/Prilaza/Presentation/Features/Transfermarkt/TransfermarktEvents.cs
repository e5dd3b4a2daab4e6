/*
 * Transfer market events, popup kinds and buy-slot states.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
	public enum TransfermarktEvents
	{
	    TryVerkaufeSpieler, KaufeSpieler, ConfirmHoleAngebote, ToMannschaftsquatier, ToShop, HoleAngeboteForFree, OpenAufwertenScreen, EndHighlight,
        HighlightSpieler, OkPopUpClicked, PreventUpdateData, AllowUpdateData
    }

	/// <summary>
	/// Popups for a Fussballspieler signed, squad and position limits, instant-pickup confirmation,
	/// and missing resources.
	/// </summary>
	public enum TransfermarktPopupType
	{
		FussballspielerVerpflichtet, KaderlimitReached, ConfirmSofortAbholen, NotEnoughResource, PositionLimitReached
	}

	/// <summary>
	/// Locked is 0 and the default, Unlocked is 1, Full is 2.
	/// </summary>
	public enum TransfermarktKaufenSlotStatus
	{
		Locked, Unlocked, Full
	}
}
