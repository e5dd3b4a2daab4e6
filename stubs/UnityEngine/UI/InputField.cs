// Stand-in for Unity's UI InputField: holds its text; onValueChanged when the text changes, onEndEdit when editing ends.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = "";

        [SerializeField]
        private Text m_TextComponent;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public int characterLimit { get; set; }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; }
        }

        // As a prefab's input field: its text shows in a Text child
        internal override void PlaceholderMade()
        {
            base.PlaceholderMade();
            if (m_TextComponent == null)
            {
                var child = new GameObject("Text", gameObject.sceneData, true, true);
                child.transform.SetParent(transform, false);
                m_TextComponent = child.AddComponent<Text>();
            }
        }

        public string text
        {
            get { return m_Text; }
            // Unity's setter also removes line breaks and tabs for a single-line field and runs
            // character validation, but this one only truncates.
            set
            {
                value = value ?? "";
                if (characterLimit > 0 && value.Length > characterLimit)
                {
                    value = value.Substring(0, characterLimit);
                }
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value;
                if (m_TextComponent != null)
                {
                    m_TextComponent.text = value;
                }
                onValueChanged.Invoke(value);
            }
        }
    }
}
