// Stand-in for Unity's Material: a blank material that keeps the color and values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material()
        {
        }

        /// <summary>
        /// Only name, color and shader are copied in this stub, while Unity's copy constructor
        /// copies every property of the material.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;

        public void SetColor(string name, Color value)
        {
            values[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }
    }
}
