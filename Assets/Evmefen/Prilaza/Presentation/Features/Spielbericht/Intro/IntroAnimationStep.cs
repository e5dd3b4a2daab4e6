/*
 * Intro steps in declared order, with None at 0 and ShowAnpfiffButton at 6.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro
{
	public enum IntroAnimationStep
	{
        None, MoveFussballspieler, HeimBasic, AuswaertsBasic, HeimGeheim, AuswaertsGeheim, ShowAnpfiffButton
	}
}
