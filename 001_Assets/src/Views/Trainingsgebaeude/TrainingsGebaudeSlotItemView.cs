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
                case TrainingsitemTyp.Training:
                case TrainingsitemTyp.Training_Faehigkeit:
                case TrainingsitemTyp.Standard:

                    DefaultTrainingIcon.gameObject.SetActive(true);
                    DefaultTrainingBorder.gameObject.SetActive(true);
                    FaehigkeitBg.gameObject.SetActive(false);
                    FaehigkeitIcon.gameObject.SetActive(false);

                    DefaultTrainingBorder.color =
                        SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(trainingsitem.Entity.Raritaetsstufe, true);

                    DefaultTrainingBorder.color = new Color(
                        DefaultTrainingBorder.color.r,
                        DefaultTrainingBorder.color.g,
                        DefaultTrainingBorder.color.b,
                        1f);

                    IoC.Get<IIconSetter>().SetIcon(trainingsitem.Entity, DefaultTrainingIcon);

                    break;

                case TrainingsitemTyp.Faehigkeit:

                    DefaultTrainingIcon.gameObject.SetActive(false);
                    DefaultTrainingBorder.gameObject.SetActive(false);
                    FaehigkeitBg.gameObject.SetActive(true);
                    FaehigkeitIcon.gameObject.SetActive(true);

                    Raritaetsstufe raritaet = Raritaetsstufe.grau;

                    if (trainingsitem.Faehigkeit == null)
                    {
                        Debug.LogError("The Feahigkeitstraining " + trainingsitem.Entity.Name + " doenst have a faehigkeit.");
                        return;
                    }
                    else
                    {
                        raritaet = trainingsitem.Faehigkeit.Raritaetsstufe;
                    }

                    switch (raritaet)
                    {

                        case Raritaetsstufe.weiss:
                        case Raritaetsstufe.grau:

                            FaehigkeitBg.sprite = FaehigkeitGrey;

                            break;

                        case Raritaetsstufe.gruen:

                            FaehigkeitBg.sprite = FaehigkeitGreen;

                            break;

                        case Raritaetsstufe.blau:

                            FaehigkeitBg.sprite = FaehigkeitBlue;

                            break;

                        case Raritaetsstufe.lila:

                            FaehigkeitBg.sprite = FaehigkeitViolet;

                            break;

                        case Raritaetsstufe.gold:

                            FaehigkeitBg.sprite = FaehigkeitGold;

                            break;

                    }

                    IoC.Get<IIconSetter>().SetIcon(trainingsitem.Faehigkeit, FaehigkeitIcon);


                    break;
                   
            }
        }
    }
}
