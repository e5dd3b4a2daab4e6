/*
 * Kind of helper prefab a tutorial step shows, or None.
 */
namespace Evmefen.Shared.Entities
{
	public enum TutorialPrefabTyp
	{
		None,
		Arrow,
		SwipeGesture
	}
}
