/*
 * Fills a short details block for a promotion card: localised captions for nation, age and talent,
 * the nationality flag, the age, and the talent value.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Flags;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard
{
  public class FussballspielerPromotionConfigMinimumDetails : MonoBehaviour, IFussballspielerPromotionConfig
  {
    public RectTransform DetailsContainer;
    public Text NameLabel;
    public Image FlagSprite;
    public Text AgeLabel;
    public Text AgeValue;
    public Text TalentLabel;
    public Text TalentValue;
    public void Init(FussballspielerCandidate fussballspieler)
    {
      // The three captions are looked up separately; each call resolves ILoca again from the IoC
      // container.
      string text1 = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_NATION_");
      string text2 = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_ALTER_");
      string text3 = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_TALENT_");
      // NameLabel gets the nation caption, which labels the flag set below.
      this.NameLabel.text = text1;
      this.AgeLabel.text = text2;
      this.TalentLabel.text = text3;
      this.FlagSprite.sprite = FlagManager.Instance.GetFlagIcon(fussballspieler.Entity.Nationalitaet);
      this.AgeValue.text = fussballspieler.Entity.Alter.ToIntLocaVar().GetValue();
      this.TalentValue.text = fussballspieler.Entity.Talent.ToTalentLocaVar().GetValue();
      // The container is activated only after every field has been filled.
      this.DetailsContainer.gameObject.SetActive(true);
    }
  }
}
