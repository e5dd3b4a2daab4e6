// Stand-in for Unity's Scene: a handle to a loaded scene, its name and root objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data == null ? null : data.name; }
        }

        public bool isLoaded
        {
            get { return data != null && data.loaded; }
        }

        public int rootCount
        {
            get { return data == null ? 0 : EngineLoop.Roots(data).Count; }
        }

        public bool IsValid()
        {
            return data != null;
        }

        /// <summary>
        /// An invalid scene gives an empty array here, while Unity throws ArgumentException for an
        /// invalid or unloaded scene.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            return data == null ? new GameObject[0] : EngineLoop.Roots(data).ToArray();
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).data == data;
        }

        public override int GetHashCode()
        {
            return data == null ? 0 : data.handle;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.data == b.data;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.data != b.data;
        }
    }
}
