/*
 * Event payload carrying an item selection event and the selected item's Id.
 */
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
  public class ItemSelectionPayload
  {
    public ItemSelectionEvents Event;
    public long Id;
    public ItemSelectionPayload(ItemSelectionEvents ev, long id)
    {
      this.Event = ev;
      this.Id = id;
    }
  }
}
