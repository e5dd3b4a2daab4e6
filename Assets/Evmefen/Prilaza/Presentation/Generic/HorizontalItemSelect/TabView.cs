/*
 * Tab visuals: OnValueChanged shows the icon white while the tab is active and grey otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect
{
  public class TabView : MonoBehaviour
  {
    public Image Icon;
    public Text Text;
    public GameObject NewBadgePanel;
    public Text NewBadgeText;
    public void OnValueChanged(bool isActive)
    {
      this.Icon.color = !isActive ? Color.gray : Color.white;
    }
  }
}
