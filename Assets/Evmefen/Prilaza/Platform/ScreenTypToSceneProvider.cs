/*
 * Keeps a per-instance map from screen type to Unity scene, filled by RegisterScreenTyp and read
 * by GetScreen, which returns null for any type never registered.
 */
namespace Evmefen.Prilaza.Platform
{
    using System.Collections.Generic;
    using Shared.Entities;
    using UnityEngine.SceneManagement;

    public class ScreenTypToSceneProvider : IScreenTypToSceneProvider
    {
        private readonly Dictionary<ScreenTyp, Scene> screenTypToScene;

        public ScreenTypToSceneProvider()
        {
            screenTypToScene = new Dictionary<ScreenTyp, Scene>();
        }

        public void RegisterScreenTyp(ScreenTyp screenTyp, Scene scene)
        {
            // TournamentOverview is never stored, so GetScreen always returns null for it.
            if (screenTyp == ScreenTyp.TournamentOverview)
            {
                return;
            }

            // A repeated registration replaces the earlier scene rather than throwing, so the last
            // call wins.
            if (!screenTypToScene.ContainsKey(screenTyp))
            {
                screenTypToScene.Add(screenTyp, scene);
            }
            else
            {
                screenTypToScene[screenTyp] = scene;
            }
        }

        public Scene? GetScreen(ScreenTyp screenTyp)
        {
            if (!screenTypToScene.ContainsKey(screenTyp))
            {
                return null;
            }

            return screenTypToScene[screenTyp];
        }
    }
}
