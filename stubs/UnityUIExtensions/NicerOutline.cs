// Stand-in for Unity UI Extensions' NicerOutline (UnityEngine.UI.Extensions), a plain stand-in: a component holding its outline colour.
namespace UnityEngine.UI.Extensions
{
    public class NicerOutline : MonoBehaviour
    {
        public Color m_EffectColor;

        public Color effectColor
        {
            get { return m_EffectColor; }
            set { m_EffectColor = value; }
        }
    }
}
