/*
 * Training drag-drop events: None at 0, slot drag, start and cancel.
 */
namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
	public enum TrainingDragDropEvents
	{
		None,
		SlotDragEvent,
		StartTraining,
		CancelTraining
	}
}
