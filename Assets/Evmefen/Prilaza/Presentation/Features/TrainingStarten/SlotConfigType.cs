/*
 * Training slot filter: Beliebig, Mannschaftsteil or Position.
 */
namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
	public enum SlotConfigType
	{
		Beliebig,
		Mannschaftsteil,
		Position
	}
}
