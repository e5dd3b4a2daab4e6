/*
 * Player card events, numbered 0 to 2 in declaration order.
 */
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
	public enum FussballspielerCardEvents
	{
		SofortBeendenTraining,
		TrainingAbholen,
		FussballspielerCardInteracted
	}
}
