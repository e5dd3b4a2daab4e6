// Stand-in for Unity's LayerMask: a mask of layers; only the Default layer (0) has a name.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static string LayerToName(int layer)
        {
            // Unity also names built-in layers 1, 2, 4 and 5.
            return layer == 0 ? "Default" : "";
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }
}
