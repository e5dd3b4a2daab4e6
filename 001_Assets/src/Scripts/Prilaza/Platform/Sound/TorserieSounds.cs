using UnityEngine;

namespace Evmefen.Prilaza.Platform.Sound
{
using DinoDi;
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
