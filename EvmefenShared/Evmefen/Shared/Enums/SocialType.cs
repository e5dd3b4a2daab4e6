/*
 * Social platform: GooglePlay is 0, GameCenter is 1.
 */
namespace Evmefen.Shared.Enums
{
	public enum SocialType
	{
		GooglePlay,
		GameCenter
	}
}
