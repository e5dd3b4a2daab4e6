/*
 * Fills the young-player popup's header and body from localisation keys and puts the stored
 * candidate's full name into the body. ShowNachwuchs raises a promotion-card event through the
 * event system resolved from IoC.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.NachwuchsPopup
{
    public class NachwuchsPopupView : BaseView
    {
        public Text HeaderText;
        public Text InfoText;

        public FussballspielerCandidate OldCandidate { get; set; }

        public void Init()
        {
            HeaderText.text = Loca.Get("_SPIELERALTERUNG_YOUNGPLAYER_HEADER_");
            // OldCandidate must be set before Init; a null candidate or entity fails here.
            InfoText.text = Loca.Get("_SPIELERALTERUNG_YOUNGPLAYER_CONTENT_", OldCandidate.Entity.ToFussballspielerFullNameLocaVar());
        }

        public void ShowNachwuchs()
        {
            IoC.Get<IEventSystem>().Notify(new NachwuchsPopupEventsPayload(NachwuchsPopupEvents.ShowFussballspielerPromotionCard));
        }
    }
}
