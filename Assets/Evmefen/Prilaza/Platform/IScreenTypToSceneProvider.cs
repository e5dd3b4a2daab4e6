/*
 * Maps ScreenTyp values to Unity Scenes; GetScreen returns Scene?, so null is a possible result.
 */
using Evmefen.Shared.Entities;
using UnityEngine.SceneManagement;

namespace Evmefen.Prilaza.Platform
{
	public interface IScreenTypToSceneProvider
	{
		void RegisterScreenTyp(ScreenTyp screenTyp, Scene scene);
		Scene? GetScreen(ScreenTyp screenTyp);
	}
}
