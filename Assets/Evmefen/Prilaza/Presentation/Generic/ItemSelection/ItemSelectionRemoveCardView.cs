/*
 * Card for removing an item. In Start it fills its header and description with localised texts
 * once, when the object first becomes active.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
  public class ItemSelectionRemoveCardView : MonoBehaviour
  {
    public Text Header;
    public Text Description;
    private void Start()
    {
      this.Header.text = IoC.Get<ILoca>().Get("_ITEM_SELECT_ITEM_ENTFERNEN_NAME_");
      this.Description.text = IoC.Get<ILoca>().Get("_ITEM_SELECT_ITEM_ENTFERNEN_SHORT_");
    }
  }
}
