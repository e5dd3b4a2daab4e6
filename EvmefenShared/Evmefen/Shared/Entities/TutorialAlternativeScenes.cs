/*
 * Alternative tutorial scenes; None is the zero default value.
 */
namespace Evmefen.Shared.Entities
{
	public enum TutorialAlternativeScenes
	{
        None,
        LocalPushNotificationSettingsGratisLootbox
	}
}
