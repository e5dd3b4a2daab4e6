/*
 * Fills a player card's strength text and two progress bars from a FussballspielerCandidate. A
 * card view such as FussballspielerPromotionCardView calls Init through
 * IFussballspielerCandidateConfig on every such component sitting on its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Ui;
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
  public class FussballspielerXpTpStatus : MonoBehaviour, IFussballspielerCandidateConfig
  {
    public Text Spielerstaerke;
    public Image TrainingFill;
    public Image ErfahungsFill;
    public void Init(FussballspielerCandidate fussballspieler)
    {
      // The strength label is optional, but ErfahungsFill and TrainingFill must be assigned.
      if (Spielerstaerke != null)
        Spielerstaerke.text = fussballspieler.Entity.Spielerstaerke.ToIntLocaVar().GetValue();
      int maxXp = fussballspieler.MaxXp;
      int maxTp = fussballspieler.MaxTp;
      int erfahrungspunkte = fussballspieler.Entity.Erfahrungspunkte;
      int trainingspunkte = fussballspieler.Entity.Trainingspunkte;
      // Each bar is the current points divided by the maximum as a float. For example, 30 XP of a
      // 120 maximum gives a fill of 0.25.
      this.ErfahungsFill.fillAmount = (float) erfahrungspunkte / (float) maxXp;
      this.TrainingFill.fillAmount = (float) trainingspunkte / (float) maxTp;
    }
  }
}
