/*
 * Contract that mutes or unmutes music, chosen by the flag passed.
 */
namespace Assets.Evmefen.Framework.Platform
{
	public interface IMusicManager
	{
		void Mute(bool value);
	}
}
