/*
 * Ergebnis sound cues and their channel numbers.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Sound
{
	public enum ErgebnisSounds
	{
        Stern,
        Musik,
        MoveIn
    }

	/// <summary>
	/// Stern3 follows as 3 and MoveIn as 5, so no member is 0.
	/// </summary>
	public enum ErgebnisSoundChannel
	{
        Stern1 = 1,
        Stern2 = 2,
        Stern3,
        Musik = 4,
        MoveIn
    }
}
