namespace Evmefen.Prilaza.Presentation
{
	/// <summary>
	/// The game's first object: it lives through every scene and runs the coroutines of the game's services.
	/// </summary>
	public class Bootstrap : SingletonMonoBehaviour<Bootstrap>
	{
	}
}
