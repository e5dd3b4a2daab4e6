/*
 * Intro events: Fussballspieler setup done and the Anpfiff button pressed.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro
{
	public enum IntroEvents
	{
		SetupFussballspielerDone, AnpiffButtonPressed
	}
}
