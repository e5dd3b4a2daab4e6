/*
 * Single payload event, Abholen, with value 0.
 */
namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
	public enum TrainingAbholenPayloadEvent
	{
		Abholen
	}
}
