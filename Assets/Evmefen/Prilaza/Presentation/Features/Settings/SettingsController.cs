/*
 * Passes the SettingsWrapper to its view on Init and again on each UpdateView, and forwards
 * language and flyup requests to that view. SettingsWrapper is a class, so the view holds the same
 * object, not a copy.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Settings
{
	public class SettingsController : BaseController<SettingsView>
	{
        public SettingsWrapper SettingsWrapper { get; set; }

		public override void Init ()
		{
            base.Init();
            // Must precede view.Init, which reads SupportId and the state flags from SettingsData.
            SetupData();
		    view.Init();
		}

        public string GetSelectedLanguage()
        {
            return view.GetSelectedLanguage();
        }

        public void UpdateView()
        {
            // update data and state, then update view
            SetupData();
            view.UpdateView();
        }

        public void ShowSocialNotAvailableFlyup()
        {
            view.ShowSocialNotAvailableFlyup();
        }
        
        private void SetupData()
        {
            // Re-assigning on each update lets a replaced SettingsWrapper object reach the view.
            view.SettingsData = SettingsWrapper;
        }
    }

}
