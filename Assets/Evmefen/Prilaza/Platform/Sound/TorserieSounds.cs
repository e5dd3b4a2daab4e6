/*
 * Torserie sound cues, with channel values Abholen 1 and Impact 2.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Sound
{
	public enum TorserieSounds
	{
        Impact,
        Abholbereit
    }

	public enum TorserieSoundChannel
	{
        Abholen = 1,
        Impact = 2
    }
}
