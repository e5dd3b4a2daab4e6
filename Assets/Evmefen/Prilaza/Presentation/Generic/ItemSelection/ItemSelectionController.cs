/*
 * Controller for the item selection screen. Init runs the base setup and then has the view build
 * category rows from the model, and tutorial hints are forwarded to the view.
 */
using System;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities.Items;
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
  [Serializable]
  public class ItemSelectionController : BaseController<ItemSelectionView>, IController
  {
    public void Init<TEntity>(ItemSelectionModel<TEntity> model) where TEntity : Item
    {
      this.Init();
      this.view.GenerateItems<TEntity>(model);
    }
    public void ShowTutorialHint(Evmefen.Prilaza.Domain.Entities.Tutorials.Hints.ItemTutorialHint tutorialHintToShow)
    {
      this.view.ShowTutorialHint(tutorialHintToShow);
    }
  }
  /// <summary>
  /// Input for one selection screen. Kategorien maps each category to its stacks, and categories
  /// with empty lists get no row. EntityType selects the headline, and FussballSpieler is passed on
  /// to every card.
  /// </summary>
  public class ItemSelectionModel<TEntity> where TEntity : Item
  {
    public UnityEngine.Events.UnityAction<long> SelectionCallback;
    public System.Collections.Generic.Dictionary<Evmefen.Prilaza.Domain.Entities.Kategorie, System.Collections.Generic.IList<Evmefen.Shared.UIEntities.ItemInventarStack<TEntity>>> Kategorien;
    public Evmefen.Shared.Enums.EntityType EntityType;
    public Evmefen.Shared.Entities.Fussballspieler FussballSpieler;
  }
}
