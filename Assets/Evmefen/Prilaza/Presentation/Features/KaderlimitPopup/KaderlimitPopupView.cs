/*
 * Fills the Kaderlimit popup's labels from a Model that must be assigned before Init is called;
 * UpdateView does nothing.
 */
using Evmefen.Framework.Presentation;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.KaderlimitPopup
{
    public class KaderlimitPopupView : BaseView
    {
        public Text Title;
        public Text KaderlimitText;
        public Text InfoText;
        public Text ButtonText;
        public Button OkButton;

        public KaderlimitPopupView()
            : base()
        {
        }

        public KaderlimitPopupModel Model { get; set; }

        public void Init()
        {
            Title.text = Model.Titel;
            InfoText.text = Model.InfoText;
            // The OK label comes from the IoC-registered button loca provider, not from the model.
            ButtonText.text = IoC.Get<IInterfaceButtonLocaProvider>().GetOkButton();
            // The current size is wrapped in a red colour tag, followed by a slash and the limit;
            // 26 and 25 give "<color=#EC2C32FF>26</color>/25".
            KaderlimitText.text = string.Format("<color=#EC2C32FF>{0}</color>/{1}", Model.CurrentTeamSize, Model.LimitTeamSize);
        }

        public void UpdateView()
        {
        }
    }
}
