/*
 * Startup events. They cover reboot requests, Facebook and social popups for already-connected
 * accounts or failed login, prompts to continue a local or existing account, and reconnects. The
 * rest are a payment-in-progress check and BootstrapFinished.
 */
namespace Evmefen.Prilaza.Presentation.Features.Bootstrap
{
	public enum BootstrapEvents
	{
        RebootRequired, RebootRequiredProcessed, ShowFacebookAlreadyConnectedPopup, ShowPopupForFacebookLoginFailOnStartup, ShowPopupForFacebookLoginFail, 
        ShowPopupForGuestLoginFail, CheckIfContinueLocal, CheckIfContinueExisitingFacebookAccount, ReConnectWithFacebook,
        ShowSocialAlreadyConnectedPopup, ShowPopupForSocialLoginFailOnStartup, ShowPopupForSocialLoginFail, 
		CheckIfContinueExisitingSocialAccount, ReConnectWithSocial, IsPaymentInProgress,
        BootstrapFinished
    }
}
