/*
 * Distinguishes two Aufstellung kinds: Default has the value 0 and Friendly has the value 1.
 */
namespace Evmefen.Shared.Enums
{
	public enum AufstellungType
	{
		Default, Friendly
	}
}
