/*
 * Fills one item card from an inventory stack with the localised name and short description. The
 * tooltip gets the name, full description and flavour text. The panel is coloured by rarity, and
 * the card shows the item icon and a count badge.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation.ToolTip;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
  public class ItemSelectionCardView : MonoBehaviour
  {
    public Text Header;
    public Text Description;
    public Image Icon;
    public Text BadgeValue;
    public GameObject NinetyninePlusGameObject;
    public Image MainPanel;
    public ToolTipText ToolTip;
    public void Init(BaseItemInventarStack stack, Fussballspieler fussballspieler)
    {
      this.Header.text = IoC.Get<IItemLocaProvider>().GetItemName(stack.Item);
      this.Description.text = IoC.Get<IItemLocaProvider>().GetItemKurzBeschreibung(stack.Item);
      this.ToolTip.Headline = IoC.Get<IItemLocaProvider>().GetItemName(stack.Item);
      this.ToolTip.Text = IoC.Get<IItemLocaProvider>().GetItemBeschreibung(stack.Item);
      this.ToolTip.FluffText = IoC.Get<IItemLocaProvider>().GetItemFlufftext(stack.Item);
      Color raritaet = ((ColorProvider) ColorProvider.Instance).GetRaritaet(stack.Item.Raritaetsstufe, false);
      this.MainPanel.color = raritaet;
      IoC.Get<IIconSetter>().SetIcon(stack.Item, this.Icon);
      // Counts above 99 swap the number for the 99-plus object. For example, 100 shows the 99-plus
      // object, while 99 shows the formatted number.
      if (stack.Count > 99)
      {
        this.BadgeValue.gameObject.SetActive(false);
        this.NinetyninePlusGameObject.SetActive(true);
      }
      else
      {
        this.BadgeValue.gameObject.SetActive(true);
        this.NinetyninePlusGameObject.SetActive(false);
        this.BadgeValue.text = stack.Count.ToItemCountBadgeVar().GetValue();
      }
    }
  }
}
