/*
 * Renders a training item in a building slot in one of two ways: a standard icon with a
 * rarity-coloured border, or a skill icon on a rarity background. Standard and formation training
 * use the item's own rarity and icon. Skill training uses the rarity and icon of the item's
 * Faehigkeit. Other item types leave the view unchanged.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsGebaudeSlotItemView : MonoBehaviour
    {
        public Image DefaultTrainingIcon;
        public Image DefaultTrainingBorder;
        public Image FaehigkeitIcon;
        public Image FaehigkeitBg;
        public Sprite FaehigkeitGrey;
        public Sprite FaehigkeitGreen;
        public Sprite FaehigkeitBlue;
        public Sprite FaehigkeitViolet;
        public Sprite FaehigkeitGold;

        public void UpdateView(TrainingsitemWrapper trainingsitem)
        {
            switch (trainingsitem.Entity.Typ)
            {
                case TrainingsitemTyp.Standardtraining:
                case TrainingsitemTyp.Formationstraining:

                    DefaultTrainingIcon.gameObject.SetActive(true);
                    DefaultTrainingBorder.gameObject.SetActive(true);
                    FaehigkeitBg.gameObject.SetActive(false);
                    FaehigkeitIcon.gameObject.SetActive(false);

                    // The border colour comes from the item's rarity. Its alpha is then forced to
                    // 1, so the border is fully opaque whatever alpha the provider returns.
                    DefaultTrainingBorder.color =
                        SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(trainingsitem.Entity.Raritaetsstufe, true);

                    DefaultTrainingBorder.color = new Color(
                        DefaultTrainingBorder.color.r,
                        DefaultTrainingBorder.color.g,
                        DefaultTrainingBorder.color.b,
                        1f);

                    IoC.Get<IIconSetter>().SetIcon(trainingsitem.Entity, DefaultTrainingIcon);

                    break;

                case TrainingsitemTyp.Faehigkeitstraining:

                    DefaultTrainingIcon.gameObject.SetActive(false);
                    DefaultTrainingBorder.gameObject.SetActive(false);
                    FaehigkeitBg.gameObject.SetActive(true);
                    FaehigkeitIcon.gameObject.SetActive(true);

                    Raritaetsstufe raritaet = Raritaetsstufe.Gewoehnlich;

                    // A skill training without a Faehigkeit logs an error and stops after the
                    // visibility switch, so the background keeps its previous sprite and the icon
                    // is not set.
                    if (trainingsitem.Faehigkeit == null)
                    {
                        Debug.LogError("The Feahigkeitstraining " + trainingsitem.Entity.Name + " doenst have a faehigkeit.");
                        return;
                    }
                    else
                    {
                        raritaet = trainingsitem.Faehigkeit.Raritaetsstufe;
                    }

                    // Normal and Gewoehnlich both map to grey; any rarity not listed here leaves
                    // the previous background sprite.
                    switch (raritaet)
                    {

                        case Raritaetsstufe.Normal:
                        case Raritaetsstufe.Gewoehnlich:

                            FaehigkeitBg.sprite = FaehigkeitGrey;

                            break;

                        case Raritaetsstufe.Ungewoehnlich:

                            FaehigkeitBg.sprite = FaehigkeitGreen;

                            break;

                        case Raritaetsstufe.Selten:

                            FaehigkeitBg.sprite = FaehigkeitBlue;

                            break;

                        case Raritaetsstufe.Episch:

                            FaehigkeitBg.sprite = FaehigkeitViolet;

                            break;

                        case Raritaetsstufe.Legendaer:

                            FaehigkeitBg.sprite = FaehigkeitGold;

                            break;

                    }

                    // The icon comes from the Faehigkeit, not from the training item itself.
                    IoC.Get<IIconSetter>().SetIcon(trainingsitem.Faehigkeit, FaehigkeitIcon);


                    break;
                   
            }
        }
    }
}
