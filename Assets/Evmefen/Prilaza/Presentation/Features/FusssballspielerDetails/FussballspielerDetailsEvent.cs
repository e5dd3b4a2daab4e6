/*
 * Player detail events for upgrading the player or a Faehigkeit, browsing to the previous or next
 * player, updating and the birthday tooltip.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
	public enum FussballspielerDetailsEvent
	{
        FussballspielerAufwerten,
        FaehigkeitAufwerten,
        ShowFaehigkeitDetail,
        PreviousFussballspieler,
        NextFussballspieler,
        UpdateFussballspieler,
        ShowGeburtstagToolTip
    }

}
