/*
 * Runs the club name screen: Init sets up the base controller and the view, ShowError turns a
 * SetClubnameResult into a localized message on the view using the ClubnameModel's minimum length
 * or attempted name, and SetMaximumNameLength passes a limit to the view. ClubnameModel only
 * carries those two values.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.Clubname
{
    public class ClubnameController : BaseController<ClubnameView>
    {
        /// <summary>
        /// Resolved through IoC on each access rather than cached.
        /// </summary>
        private static ILoca Localization => IoC.Get<ILoca>();

        public override void Init()
        {
            base.Init();
            view.Init();
        }

        public void ShowError(SetClubnameResult setClubnameResult, ClubnameModel clubnameModel)
        {
            switch (setClubnameResult)
            {
                // Success and unknown errors display nothing, so any message already on the view
                // is left as it was.
                case SetClubnameResult.ClubnameChanged:
                case SetClubnameResult.ErrorUnknown:
                    break;
                case SetClubnameResult.ErrorTooShort:
                    // The minimum length is inserted into the message as an integer variable.
                    view.DisplayError(Localization.Get("_INTERFACE_CONTENT_CLUBNAME_SETZEN_ZU_KURZ_", clubnameModel.MinNameLength.ToIntLocaVar()));
                    break;
                case SetClubnameResult.ErrorEmpty:
                    view.DisplayError(Localization.Get("_INTERFACE_CONTENT_CLUBNAME_SETZEN_LEER_"));
                    break;
                case SetClubnameResult.ErrorInvalidCharacters:
                    view.DisplayError(Localization.Get("_INTERFACE_CONTENT_CLUBNAME_SETZEN_FALSCHES_ZEICHEN_"));
                    break;
                case SetClubnameResult.ErrorAlreadyExists:
                    // The name that was attempted is inserted into the message.
                    view.DisplayError(Localization.Get("_INTERFACE_CONTENT_CLUBNAME_SETZEN_VERGEBEN_", clubnameModel.ClubnameAttempt.ToStringLocaVar()));
                    break;
            }
        }
        
        public void SetMaximumNameLength(int maximumLength)
        {
            view.SetmaximumLength(maximumLength);
        }
    }

    public class ClubnameModel
    {
        public string ClubnameAttempt;
        public int MinNameLength;

        public ClubnameModel(string clubnameAttempt, int minNameLength)
        {
            ClubnameAttempt = clubnameAttempt;
            MinNameLength = minNameLength;
        }
    }
}
