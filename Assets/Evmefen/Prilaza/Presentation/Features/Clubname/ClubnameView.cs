/*
 * A club-name entry panel. Init wires the button, end-of-edit and value-changed handlers. Pressing
 * the button publishes a SetClubnamePayload with the trimmed input through the view's event
 * system. Other code calls DisplayError to give the field an error look and a message, and calls
 * SetmaximumLength to cap the input length and show a localized hint that names the limit.
 */
namespace Evmefen.Prilaza.Presentation.Features.Clubname
{
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Framework.Presentation;

    using Evmefen.Shared.InversionOfControl;

    using UnityEngine;
    using UnityEngine.UI;

    public class SetClubnamePayload
    {
        public string NewClubname { get; set; }
    }

    public class ClubnameView : BaseView
    {
        public InputField ClubnameInput;
        public Image InputFieldImage;
        public Button SetClubnameButton;
        public Text UserFeedback;
        public Text PlaceholderText;

        public Sprite ErrorGlowInputTextSprite;

        public void Init()
        {
            // Each handler is removed before it is added again, so calling Init more than once
            // still leaves exactly one subscription per handler.
            SetClubnameButton.onClick.RemoveListener(SetClubname);
            SetClubnameButton.onClick.AddListener(SetClubname);

            ClubnameInput.onEndEdit.RemoveListener(OnEndEdit);
            ClubnameInput.onEndEdit.AddListener(OnEndEdit);

            ClubnameInput.onValueChanged.RemoveListener(OnValueChanged);
            ClubnameInput.onValueChanged.AddListener(OnValueChanged);
            
        }

        public void DisplayError(string errorMessage)
        {
            InputFieldImage.sprite = ErrorGlowInputTextSprite;
            UserFeedback.color = Color.red;

            this.UserFeedback.text = errorMessage;
        }

        public void SetmaximumLength(int maximumLength)
        {
            this.ClubnameInput.characterLimit = maximumLength;
            // The limit is passed into the localized message as an int variable, so a limit of 20
            // appears as 20 in the hint. This overwrites whatever feedback text was shown before,
            // including an error message.
            this.UserFeedback.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_CLUBNAME_SETZEN_ZU_LANG_", maximumLength.ToIntLocaVar());
        }

        private void OnValueChanged(string s)
        {
            // The placeholder shows only while the field holds no characters at all, so input made
            // only of spaces still hides it.
            this.PlaceholderText.enabled = s.Length == 0;
        }

        private void OnEndEdit(string s)
        {
            this.ClubnameInput.textComponent.text = this.ClubnameInput.text;
        }

        void SetClubname()
        {
            // Trim strips leading and trailing whitespace, so "  Foo " is sent as "Foo" and an
            // entry of only spaces is sent as an empty string.
            this.EventSystem.Notify(new SetClubnamePayload() { NewClubname = this.ClubnameInput.text.Trim() });
        }
    }
}
