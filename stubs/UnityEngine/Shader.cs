// Stand-in for Unity's Shader: a blank shader found by name.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }

        public static void SetGlobalTexture(string name, Texture value)
        {
        }
    }
}
