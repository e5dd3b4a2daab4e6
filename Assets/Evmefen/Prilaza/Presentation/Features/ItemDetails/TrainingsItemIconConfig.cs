/*
 * Draws a training item's icon in one of two modes. Recovery, stamina and standard training show
 * the item's own icon on the normal background. Ability training hides that background and shows
 * the ability's icon on a frame whose sprite follows the ability's rarity.
 */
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

            // Resets to the normal mode first, so a reused view does not stay in ability mode.
            // Types not listed below keep this mode but leave Icon unchanged.
            this.FaehigkeitBg.SetActive(false);
            this.IconBg.SetActive(true);

            switch (item.Typ) {
                case TrainingsitemTyp.Erholung:
                case TrainingsitemTyp.Konditionstraining:
                case TrainingsitemTyp.Standardtraining:
                    IoC.Get<IIconSetter>().SetIcon(itemWrapper.Entity, this.Icon);
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    this.FaehigkeitBg.SetActive(true);
                    this.IconBg.SetActive(false);

                    // When the wrapper has no ability, the rarity stays Legendaer, so the frame
                    // gets the gold sprite.
                    Raritaetsstufe rar = Raritaetsstufe.Legendaer;

                    if (itemWrapper.Faehigkeit != null) {
                        rar = itemWrapper.Faehigkeit.Raritaetsstufe;
                    }

                    // The frame sprite is set on the Image component of the FaehigkeitBg
                    // GameObject itself.
                    var bgImage = this.FaehigkeitBg.GetComponent<Image>();
                    switch (rar) {
                        case Raritaetsstufe.Normal:
                        // Normal and Gewoehnlich share the grey frame.
                        case Raritaetsstufe.Gewoehnlich:
                            bgImage.sprite = this.FaehigkeitGrey;
                            break;
                        case Raritaetsstufe.Ungewoehnlich:
                            bgImage.sprite = this.FaehigkeitGreen;
                            break;
                        case Raritaetsstufe.Selten:
                            bgImage.sprite = this.FaehigkeitBlue;
                            break;
                        case Raritaetsstufe.Episch:
                            bgImage.sprite = this.FaehigkeitViolet;
                            break;
                        case Raritaetsstufe.Legendaer:
                            bgImage.sprite = this.FaehigkeitGold;
                            break;
                        default:
                            break;
                    }

                    // In ability mode the icon comes from the ability rather than the item and
                    // goes to FaehigkeitImage instead of Icon.
                    IoC.Get<IIconSetter>().SetIcon(itemWrapper.Faehigkeit, this.FaehigkeitImage);
                    break;
            }
        }
    }
}
