using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemDetails {
    public class TrainingsItemIconConfig : UnityEngine.MonoBehaviour, ITrainingsitemWrapperConfig {

        public GameObject IconBg;
        public Image Icon;

        public GameObject FaehigkeitBg;
        public Image FaehigkeitImage;

        public Sprite FaehigkeitGrey;
        public Sprite FaehigkeitGreen;
        public Sprite FaehigkeitBlue;
        public Sprite FaehigkeitViolet;
        public Sprite FaehigkeitGold;

        public void UpdateView(Evmefen.Prilaza.Domain.Entities.TrainingsitemWrapper itemWrapper) {
            var item = itemWrapper.Entity;

            this.FaehigkeitBg.SetActive(false);
            this.IconBg.SetActive(true);

            switch (item.Typ) {
                case TrainingsitemTyp.Erholung:
                case TrainingsitemTyp.Kondition:
                case TrainingsitemTyp.Training:
                    IoC.Get<IIconSetter>().SetIcon(itemWrapper.Entity, this.Icon);
                    break;
                case TrainingsitemTyp.Faehigkeit:
                    this.FaehigkeitBg.SetActive(true);
                    this.IconBg.SetActive(false);

                    Raritaetsstufe rar = Raritaetsstufe.Gold;

                    if (itemWrapper.Faehigkeit != null) {
                        rar = itemWrapper.Faehigkeit.Raritaetsstufe;
                    }

                    var bgImage = this.FaehigkeitBg.GetComponent<Image>();
                    switch (rar) {
                        case Raritaetsstufe.Keine:
                        case Raritaetsstufe.Grau:
                            bgImage.sprite = this.FaehigkeitGrey;
                            break;
                        case Raritaetsstufe.Gruen:
                            bgImage.sprite = this.FaehigkeitGreen;
                            break;
                        case Raritaetsstufe.Blau:
                            bgImage.sprite = this.FaehigkeitBlue;
                            break;
                        case Raritaetsstufe.Lila:
                            bgImage.sprite = this.FaehigkeitViolet;
                            break;
                        case Raritaetsstufe.Gold:
                            bgImage.sprite = this.FaehigkeitGold;
                            break;
                        default:
                            break;
                    }

                    IoC.Get<IIconSetter>().SetIcon(itemWrapper.Faehigkeit, this.FaehigkeitImage);
                    break;
            }
        }
    }
}
