// Stand-in-only: what the engine keeps of a loaded scene (its name and state); Scene is a handle to it.
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        private static int lastHandle;
        internal readonly int handle = ++lastHandle;
        internal readonly string name;
        internal bool loaded = true;

        internal SceneData(string name)
        {
            this.name = name;
        }

        internal static SceneData Active
        {
            get { return SceneManager.ActiveData; }
        }
    }
}
