// Stand-in for Unity's SceneManager: loading a scene gives a blank placeholder root object named after it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private const string FirstSceneName = "Bootstrap";
        private static readonly List<SceneData> scenes = new List<SceneData>();
        private static SceneData active;
        private static SceneData dontDestroyOnLoad;
        internal static SceneData lastLoaded;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneData ActiveData
        {
            get
            {
                if (active == null)
                {
                    // The first active scene is always named Bootstrap in this stub; in Unity it
                    // is the scene the player started in.
                    active = new SceneData(FirstSceneName);
                    scenes.Add(active);
                }
                return active;
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene(ActiveData);
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(scenes.FirstOrDefault(s => s.name == name));
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return new AsyncOperation(() => Load(sceneName, mode));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Goes ahead even for the only loaded scene in this stub; Unity does not unload the
            // last loaded scene.
            return new AsyncOperation(() => Unload(scene.data));
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var old in scenes.Where(s => s != dontDestroyOnLoad).ToArray())
                {
                    Unload(old);
                }
            }
            var scene = new SceneData(sceneName);
            scenes.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                active = scene;
            }
            new GameObject(sceneName, scene, true, true);
            lastLoaded = scene;
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene(scene), mode);
            }
        }

        private static void Unload(SceneData scene)
        {
            if (scene == null || !scene.loaded)
            {
                return;
            }
            foreach (var root in EngineLoop.Roots(scene))
            {
                EngineLoop.DestroyNow(root);
            }
            scene.loaded = false;
            scenes.Remove(scene);
            if (active == scene)
            {
                active = scenes.FirstOrDefault(s => s != dontDestroyOnLoad);
            }
            if (lastLoaded == scene)
            {
                lastLoaded = scenes.LastOrDefault(s => s != dontDestroyOnLoad);
            }
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            if (dontDestroyOnLoad == null)
            {
                dontDestroyOnLoad = new SceneData("DontDestroyOnLoad");
                scenes.Add(dontDestroyOnLoad);
            }
            if (root.sceneData != null)
            {
                root.transformComponent.MoveToScene(dontDestroyOnLoad);
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            active = null;
            dontDestroyOnLoad = null;
            lastLoaded = null;
            sceneLoaded = null;
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
