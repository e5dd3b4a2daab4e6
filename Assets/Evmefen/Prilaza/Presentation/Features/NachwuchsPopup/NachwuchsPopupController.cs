/*
 * Hands the candidate set on the controller to its view, then initialises the view so its text can
 * use that candidate.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.NachwuchsPopup
{
    public class NachwuchsPopupController : BaseController<NachwuchsPopupView>
    {
        public FussballspielerCandidate OldCandidate { get; set; }

        public override void Init()
        {
            base.Init();
            // Must run before view.Init, which reads OldCandidate.Entity without a null check.
            SetupData();
            view.Init();
        }

        void SetupData()
        {
            view.OldCandidate = OldCandidate;
        }
    }
}
