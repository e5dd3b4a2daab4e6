// Stand-in for Unity's UI Dropdown: its options and the chosen one.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public OptionData(string text, Sprite image)
            {
                this.text = text;
                this.image = image;
            }

            public string text { get; set; }

            public Sprite image { get; set; }
        }

        [SerializeField]
        private int m_Value;

        [SerializeField]
        private Text m_CaptionText;

        [SerializeField]
        private Image m_CaptionImage;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public Text captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; }
        }

        public Image captionImage
        {
            get { return m_CaptionImage; }
            set { m_CaptionImage = value; }
        }

        public int value
        {
            get { return m_Value; }
            // Setting a new value only clamps it and refreshes the caption in this stub, while
            // Unity's Dropdown also invokes its onValueChanged event.
            set
            {
                var v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value != v)
                {
                    m_Value = v;
                    RefreshShownValue();
                }
            }
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.text = m_Value < options.Count ? options[m_Value].text : "";
            }
            if (m_CaptionImage != null)
            {
                m_CaptionImage.sprite = m_Value < options.Count ? options[m_Value].image : null;
            }
        }
    }
}
