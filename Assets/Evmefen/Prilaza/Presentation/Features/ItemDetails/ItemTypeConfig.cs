/*
 * Shows the sprite that matches a training item's type, picking one of four assigned sprites on
 * TypeIcon.
 */
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemDetails {
    public class ItemTypeConfig : UnityEngine.MonoBehaviour, ITrainingsitemWrapperConfig {

        public Image TypeIcon;

        public Sprite TypeIconErholung;
        public Sprite TypeIconFaehigkeit;
        public Sprite TypeIconKondition;
        public Sprite TypeIconTraining;

        public void UpdateView(Evmefen.Prilaza.Domain.Entities.TrainingsitemWrapper itemWrapper) {
            var item = itemWrapper.Entity;

            // There is no default branch, so any other type leaves the previous sprite in place
            // when the view is reused.
            switch (item.Typ) {
                case TrainingsitemTyp.Erholung:
                    this.TypeIcon.sprite = this.TypeIconErholung;
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    this.TypeIcon.sprite = this.TypeIconFaehigkeit;
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    this.TypeIcon.sprite = this.TypeIconKondition;
                    break;
                case TrainingsitemTyp.Standardtraining:
                    this.TypeIcon.sprite = this.TypeIconTraining;
                    break;
            }
        }
    }
}
