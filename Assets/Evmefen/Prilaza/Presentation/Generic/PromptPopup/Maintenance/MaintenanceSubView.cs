/*
 * Maintenance popup view. Init writes the preset Text into its label and reports ready. The two
 * buttons notify FacebookClick or ReloadClick as MaintenanceEvents through the event system.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup.Maintenance
{
  public class MaintenanceSubView : SubView
  {
    public Text TextLabel;
    public string Text { get; set; }
    public override void Init()
    {
      base.Init();
      this.TextLabel.text = this.Text;
      // Text must be set before Init. IsReady is set before the callback runs, so the listener
      // already sees the view as ready.
      this.IsReady = true;
      this.IsReadyCallback();
    }
    public void OnFacebookButtonClicked()
    {
      IoC.Get<IEventSystem>().Notify<MaintenanceEvents>(MaintenanceEvents.FacebookClick);
    }
    public void OnReloadButtonClicked()
    {
      IoC.Get<IEventSystem>().Notify<MaintenanceEvents>(MaintenanceEvents.ReloadClick);
    }
  }
}
