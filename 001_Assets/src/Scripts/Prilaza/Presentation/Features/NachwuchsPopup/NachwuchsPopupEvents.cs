namespace Evmefen.Prilaza.Presentation.Features.NachwuchsPopup
{
	public enum NachwuchsPopupEvents
	{
		ShowFussballspielerPromotionCard,
		NachwuchsspielerClaimed,
		NachwuchsspielerClaimCompleted
	}
}
