/*
 * Top-level tab container of the transfer market. Init wires both close buttons to Close, sets the
 * localized header and refreshes the view. UpdateView only writes CurrentAusbaustufe into
 * AusbaustufeText, so that property must be set before Init or before the next UpdateView call.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Framework.Presentation.Tabs;
    using UnityEngine.UI;

    public class TransfermarktView : TabView
    {
        public Button CloseButton;
        public Button BgCloseButton;
        public Text HeaderText;

        public Text AusbaustufeText;

        public int CurrentAusbaustufe { get; set; }

        public override void Init()
        {
            this.CloseButton.onClick.AddListener(this.Close);
            this.BgCloseButton.onClick.AddListener(this.Close);
            this.HeaderText.text = this.Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_HEADER_");
            this.UpdateView();
        }

        public override void UpdateView()
        {
            this.AusbaustufeText.text = new IntLocaVar(this.CurrentAusbaustufe).GetValue();
        }
    }
}
