// Stand-in for Unity's UI Slider: a value between min and max.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField]
        private float m_Value;

        public float minValue { get; set; }

        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
