/*
 * Implements the resume and pause hooks as no-ops; reboot prevention stays at its default, false.
 */
namespace Evmefen.Prilaza.Platform.OnResume
{
    public class OnResumeEditor : IOnResume
    {
        


        public OnResumeEditor()
        {

        }

        

        public bool IsPreventReboot { get; set; }


        public void OnResume()
        {
        }

        public void OnPause()
        {
        }

    }
}
