/*
 * Training setup validity, TrainingValid at 0 or TrainingInvalid at 1.
 */
namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
	public enum TrainingStartenEvents
	{	
	    TrainingValid,
	    TrainingInvalid
	}
}
