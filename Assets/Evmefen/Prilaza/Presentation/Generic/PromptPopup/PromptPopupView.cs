/*
 * Shows a prompt popup with a title, info text and a button layout chosen by the model's type, and
 * turns button clicks into Close, Click_Cancel or Click_Ok notifications on the event system.
 * UpdateView can be called again for each new prompt: it hides every button and rebinds their
 * listeners before showing the ones the type needs.
 */
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup
{
    public class PromptPopupView : BaseView
    {
        public Text Title;
        public Text InfoText;
        public Text LeftButtonText;
        public GameObject LeftButton;
        public Text RightButtonText;
        public GameObject RightButton;
        public Text CenterButtonText;
        public GameObject CenterButton;
        public GameObject CloseButton;

        /// <summary>
        /// The three callbacks only post events, so how the popup reacts is left to the listeners
        /// of those events.
        /// </summary>
        public void ClosePromptPopupCallback()
        {
            EventSystem.Notify(PromptPopupEvents.Close);
        }

        public void CancelCallback()
        {
            EventSystem.Notify(PromptPopupEvents.Click_Cancel);
        }

        public void OkCallback()
        {
            EventSystem.Notify(PromptPopupEvents.Click_Ok);
        }

        public void UpdateView<TEvent>(PromptPopupModel<TEvent> model)
        {

            Title.text = model.Title;
            InfoText.text = model.InfoText;
            // Every button starts hidden so nothing from a previous prompt stays visible; the
            // switch below turns on only the ones the type uses, and an unmatched type leaves all
            // four hidden.
            RightButton.SetActive(false);
            LeftButton.SetActive(false);
            CenterButton.SetActive(false);
            CloseButton.SetActive(false);
            var rightButton = RightButton.GetComponent<Button>();
            // Listeners are cleared before adding so repeated UpdateView calls don't stack
            // handlers and fire the same event several times; right and center buttons both report
            // Ok.
            rightButton.onClick.RemoveAllListeners();
            rightButton.onClick.AddListener(OkCallback);
            var centerButton = CenterButton.GetComponent<Button>();
            centerButton.onClick.RemoveAllListeners();
            centerButton.onClick.AddListener(OkCallback);

            var leftButton = LeftButton.GetComponent<Button>();
            leftButton.onClick.RemoveAllListeners();
            leftButton.onClick.AddListener(CancelCallback);
            var closeButton = CloseButton.GetComponent<Button>();
            closeButton.onClick.RemoveAllListeners();
            closeButton.onClick.AddListener(ClosePromptPopupCallback);

            switch (model.Type)
            {
                case PromptPopupType.Ok:
                    RightButtonText.text = IoC.Get<IInterfaceButtonLocaProvider>().GetOkButton();
                    CenterButton.SetActive(true);
                    CloseButton.SetActive(model.ShowClosebutton);
                    break;
                case PromptPopupType.YesNo:
                    // Labels come from the localization provider, resolved through IoC on each
                    // call; YesNo never shows the close button, whatever ShowClosebutton says.
                    LeftButtonText.text = IoC.Get<IInterfaceButtonLocaProvider>().GetNoButton();
                    RightButtonText.text = IoC.Get<IInterfaceButtonLocaProvider>().GetYesButton();
                    LeftButton.SetActive(true);
                    RightButton.SetActive(true);
                    break;
                case PromptPopupType.OkCancel:
                    LeftButtonText.text = IoC.Get<IInterfaceButtonLocaProvider>().GetCancelButton();
                    RightButtonText.text = IoC.Get<IInterfaceButtonLocaProvider>().GetOkButton();
                    LeftButton.SetActive(true);
                    RightButton.SetActive(true);
                    CloseButton.SetActive(model.ShowClosebutton);
                    break;
            }
        }
    }
}
