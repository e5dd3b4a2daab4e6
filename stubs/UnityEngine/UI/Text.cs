// Stand-in for Unity's UI Text: holds its text, font and style.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
        public FontStyle fontStyle { get; set; }
    }
}
