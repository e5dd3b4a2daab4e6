/*
 * Kind of match minute: regular, stoppage time, extra time or its stoppage time.
 */
namespace Evmefen.Shared.Enums
{
	public enum SpielminuteType
	{
        Regulaere,
        Nachspielzeit,
        Verlaengerung,
        VerlaengerungNachspielzeit
	}
}
