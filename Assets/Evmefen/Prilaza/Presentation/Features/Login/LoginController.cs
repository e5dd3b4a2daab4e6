namespace Evmefen.Prilaza.Presentation.Features.Login
{
    using Evmefen.Framework.Presentation;

    /// <summary>
    /// The login screen (guest or Facebook login); its view raises the LoginEvents.
    /// </summary>
    public class LoginController : BaseController<BaseView>
    {
    }
}
