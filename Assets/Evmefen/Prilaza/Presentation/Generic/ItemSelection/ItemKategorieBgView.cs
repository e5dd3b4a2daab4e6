/*
 * Builds one category row in the item selection. It labels and tints the row for its Kategorie and
 * spawns a card for each inventory stack that has an item. Each card is recorded by the item's
 * UniqueId so ItemSelectionView can find it for tutorial hints. Clicking a card publishes an
 * ItemSelectionPayload with the item's Id through the event system.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
  public class ItemKategorieBgView : MonoBehaviour
  {
    public GameObject ItemPrefab;
    public Transform ItemContainer;
    public Text NameLabel;
    public IEventSystem EventSystem
    {
      get
      {
        return IoC.Get<IEventSystem>();
      }
    }
    /// <summary>
    /// Maps an item's UniqueId to its card and is replaced on each Init. A later stack with the
    /// same UniqueId overwrites the entry, while both cards stay in the container.
    /// </summary>
    public Dictionary<string, GameObject> Items { get; set; }
    public void Init<TEntity>(Kategorie kategorie, IList<ItemInventarStack<TEntity>> items, Fussballspieler fussballspieler) where TEntity : Item
    {
      this.Items = new Dictionary<string, GameObject>();
      this.NameLabel.text = IoC.Get<IItemLocaProvider>().GetKategorie(kategorie);
      Image component = this.GetComponent<Image>();
      component.color = ((ColorProvider) ColorProvider.Instance).GetKategorie(kategorie, true);
      // Keeps the category colour but sets its alpha to 0.2.
      component.color = ColorExtensions.SetAlpha(component.color, 0.2f);
      // An empty list leaves the row labelled but without cards, and horizontal scrolling is never
      // enabled.
      if (items.Count == 0)
        return;
      foreach (ItemInventarStack<TEntity> itemInventarStack in (IEnumerable<ItemInventarStack<TEntity>>) items)
      {
        Item itemInventarStacksItem = itemInventarStack.Item;
        // Stacks whose Item is null get no card.
        if (itemInventarStacksItem != null)
        {
          GameObject instance = UnityEngine.Object.Instantiate<GameObject>(this.ItemPrefab);
          instance.transform.SetParent(this.ItemContainer);
          // SetParent keeps world transforms by default, so the scale is reset to one afterwards.
          instance.transform.localScale = Vector3.one;
          // The lambda captures this stack's item, so each button reports its own Id.
          instance.GetComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.EventSystem.Notify<ItemSelectionPayload>(new ItemSelectionPayload(ItemSelectionEvents.Select, itemInventarStacksItem.Id))));
          instance.GetComponent<ItemSelectionCardView>().Init((BaseItemInventarStack) itemInventarStack, fussballspieler);
          this.Items[itemInventarStacksItem.UniqueId] = instance;
        }
      }
      // Turns on horizontal scrolling of the row's ScrollRect half a second later. Invoke finds
      // the method by its name string, so renaming EnableHorizontalScroll stops this.
      this.Invoke("EnableHorizontalScroll", 0.5f);
    }
    private void EnableHorizontalScroll()
    {
      this.GetComponent<ScrollRect>().horizontal = true;
    }
  }
}
