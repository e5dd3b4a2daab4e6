/*
 * Sub controller for the maintenance popup. It names its prefab by path and leaves the asset name
 * empty. SetupData copies Text to the view, which shows it in Init.
 */
using Evmefen.Framework.Presentation;
namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup.Maintenance
{
  public class MaintenanceSubController : SubController<MaintenanceSubView>
  {
    public string Text { get; set; }
    public override string AssetName
    {
      get
      {
        return string.Empty;
      }
    }
    public override string AssetPath
    {
      get
      {
        return "Assets/Content/Generic/PromptPopupMaintenance.prefab";
      }
    }
    protected override void SetupData()
    {
      this.view.Text = this.Text;
    }
  }
}
