/*
 * Lootbox-claim sound cues and matching channels, both numbered 0 to 2.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Sound
{
	public enum ClaimLootboxSounds
	{
		BoxOpen,
		CardTurn,
		IntroMusik
	}

	public enum ClaimLootboxSoundChannel
	{
		BoxOpen,
		CardTurn,
		IntroMusik
	}
}
