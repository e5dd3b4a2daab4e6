/*
 * Training building events from None at 0: item select, start, claim, finish, boost, configure,
 * item details and the Aufwerten screen.
 */
namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
	public enum TrainingsgebaeudeEvent
	{
	    None, OpenItemSelect, StartTraining, ClaimTraining, FinishTraining, BoostTraining, ConfigureTraining, TrainingsItemDetailButtonInteracted, OpenAufwertenScreen
	}
}
