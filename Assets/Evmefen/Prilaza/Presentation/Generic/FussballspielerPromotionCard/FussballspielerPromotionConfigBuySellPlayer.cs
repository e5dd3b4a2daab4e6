/*
 * Shows a candidate's age and price on a transfer-market promotion card and picks the currency
 * icon from the price type.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard
{
  public class FussballspielerPromotionConfigBuySellPlayer : MonoBehaviour, IFussballspielerPromotionTransfermarktConfig
  {
    public RectTransform ConfigContainer;
    public Text PriceText;
    public GameObject CashGameObject;
    public GameObject CoinsGameObject;
    public Text AlterText;
    public void Init(FussballspielerCandidate candidate, Resource price, bool isVerpflichtet)
    {
      this.AlterText.text = string.Format("{0} {1}", (object) IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_ALTER_"), (object) candidate.Age.ToIntLocaVar().GetValue());
      // The price is formatted with CashLocaVar whatever the resource type is.
      this.PriceText.text = new CashLocaVar(price.Value).GetValue();
      // Euro prices show the cash icon and any other type shows the coins icon. Once
      // isVerpflichtet is true, both icons and the price text are hidden, while the age line and
      // the container stay visible.
      bool flag = price.Type == ResourceType.Euro;
      this.CashGameObject.SetActive(flag && !isVerpflichtet);
      this.CoinsGameObject.SetActive(!flag && !isVerpflichtet);
      this.PriceText.gameObject.SetActive(!isVerpflichtet);
      this.ConfigContainer.gameObject.SetActive(true);
    }
  }
}
