/*
 * Login choices GuestLogin, FaceBookLogin, GoogleLogin and EmailLogin, plus
 * LoginWorkflowInitialized.
 */
namespace Evmefen.Prilaza.Presentation.Features.Login
{
    public enum LoginEvents
    {
        GuestLogin, 
        FaceBookLogin,
        GoogleLogin,
        EmailLogin,
        LoginWorkflowInitialized
    }
}
