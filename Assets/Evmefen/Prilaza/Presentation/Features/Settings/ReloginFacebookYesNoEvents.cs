/*
 * Single event that forces a Facebook relogin.
 */
namespace Evmefen.Prilaza.Presentation.Features.Settings
{
    public enum ReloginFacebookYesNoEvents
    {
        ReloginFacebookWithForce
    }
}
