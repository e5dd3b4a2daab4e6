/*
 * Squad player events: removal and its confirmation, a Nachwuchs player added, and not affordable.
 */
namespace Evmefen.Prilaza.Presentation.Features.Fusssballspieler
{
	public enum FussballspielerEvents
	{
        FussballspielerRemoved,
        NachwuchsSpielerAdded,
        NotAffordable,
        RemovedConfirm
    }
}
