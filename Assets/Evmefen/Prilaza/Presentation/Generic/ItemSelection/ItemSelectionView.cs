/*
 * Builds the item selection list and places tutorial arrows on items. GenerateItems sets the
 * headline for the entity type. For each category with at least one stack it spawns a row followed
 * by a separator and keeps the row's view. ShowTutorialHint searches those rows by UniqueId, so it
 * needs GenerateItems to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
  public class ItemSelectionView : BaseView
  {
    public Transform ItemRaritaetsBgParent;
    public GameObject ItemRaritaetsBgPrefab;
    public GameObject SeperatorPrefab;
    public Text HeadlineText;
    private IList<ItemKategorieBgView> kategories;
    public void ShowTutorialHint(ItemTutorialHint tutorialHintToShow)
    {
      // Only the first row holding the UniqueId gets an arrow; an id found in no row shows
      // nothing.
      foreach (ItemKategorieBgView kategory in (IEnumerable<ItemKategorieBgView>) this.kategories)
      {
        if (kategory.Items.ContainsKey(tutorialHintToShow.UniqueId))
        {
          GameObject foundGameObject = kategory.Items[tutorialHintToShow.UniqueId];
          // The arrow arrives through a callback. It is parented to the card's child tagged
          // TutorialAnchor, keeping its local position and scale.
          IoC.Get<ITutorialArrowProvider>().Get(TutorialArrowType.ArrowLeftDown, TutorialArrowColor.Blue, (System.Action<GameObject>) (go =>
          {
            go.transform.SetParent(foundGameObject.transform.GetChildByTag(Tags.TutorialAnchor.ToString()), false);
          }));
          break;
        }
      }
    }
    public void GenerateItems<TEntity>(ItemSelectionModel<TEntity> model) where TEntity : Item
    {
      // kategories is replaced on every call.
      this.kategories = (IList<ItemKategorieBgView>) new List<ItemKategorieBgView>();
      this.HeadlineText.text = IoC.Get<IItemLocaProvider>().GetItemAuswahlHeader(model.EntityType);
      foreach (Kategorie key in (IEnumerable<Kategorie>) model.Kategorien.Keys)
      {
        IList<ItemInventarStack<TEntity>> kategory = model.Kategorien[key];
        // Empty categories get neither a row nor a separator, so every shown row, the last
        // included, is followed by one separator.
        if (kategory.Any<ItemInventarStack<TEntity>>())
        {
          GameObject instance1 = UnityEngine.Object.Instantiate<GameObject>(this.ItemRaritaetsBgPrefab);
          instance1.transform.SetParent(this.ItemRaritaetsBgParent);
          // SetParent keeps world transforms by default, so the scale is reset to one afterwards.
          instance1.transform.localScale = Vector3.one;
          ItemKategorieBgView component = instance1.GetComponent<ItemKategorieBgView>();
          component.Init<TEntity>(key, kategory, model.FussballSpieler);
          GameObject instance2 = UnityEngine.Object.Instantiate<GameObject>(this.SeperatorPrefab);
          instance2.transform.SetParent(this.ItemRaritaetsBgParent);
          instance2.transform.localScale = Vector3.one;
          this.kategories.Add(component);
        }
      }
    }
  }
}
