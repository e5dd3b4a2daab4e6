/*
 * Player status values, with None as the zero value.
 */
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
	public enum FussballspielerStatus
	{
		None,
		InTraining,
		Injured,
		RedCard,
		Blocked
	}
}
