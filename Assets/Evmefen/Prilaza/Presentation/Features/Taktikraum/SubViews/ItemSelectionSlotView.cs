/*
 * Fills one item selection slot. The SetItem object is shown only when a model is given. The icon,
 * tooltip headline, description and flavour text are set through IItemLocaProvider. The label
 * shows the item name, or the caller's placeholder title when the model is null.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation.ToolTip;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Presentation.Loca;

namespace Evmefen.Prilaza.Presentation.Features.Taktikraum.SubViews
{
    public class ItemSelectionSlotView : MonoBehaviour
    {
        public IEventSystem EventSystem => IoC.Get<IEventSystem>();

        public GameObject SetItem;

        public Image Icon;
        public Text ItemName;
        public Button Button;

        public ToolTipText ToolTip;

        /// <summary>
        /// The constraint lets callers pass any Item subtype without casting.
        /// </summary>
        public void UpdateView<TItem>(TItem model, string noItemSelectedTitle) where TItem : Item
        {
            SetItem.SetActive(model != null);
            IoC.Get<IIconSetter>().SetIcon(model, Icon);

            ToolTip.Headline = IoC.Get<IItemLocaProvider>().GetItemName(model);
            ToolTip.Text = IoC.Get<IItemLocaProvider>().GetItemBeschreibung(model);
            ToolTip.FluffText = IoC.Get<IItemLocaProvider>().GetItemFlufftext(model);

            ItemName.text = model == null
                ? noItemSelectedTitle
                : IoC.Get<IItemLocaProvider>().GetItemName(model);
        }

    }
}
