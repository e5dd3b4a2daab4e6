/*
 * Shows the icon of a training slot by choosing one of four inspector-assigned sprites for the
 * training type.
 */
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenTrainingsSlotView : MonoBehaviour
    {
        public Image Icon;
        public Sprite StandardTrainingSprite;
        public Sprite FaehigkeitSprite;
        public Sprite KonditionSprite;
        public Sprite ErholungSprite;

        /// <summary>
        /// Types without a case leave Icon.sprite as it was, so a reused slot can keep showing the
        /// previous type's icon.
        /// </summary>
        public void UpdateView(TrainingsitemTyp type)
        {
            switch (type)
            {
                case TrainingsitemTyp.Standardtraining:
                    Icon.sprite = StandardTrainingSprite;
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    Icon.sprite = FaehigkeitSprite;
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    Icon.sprite = KonditionSprite;
                    break;
                case TrainingsitemTyp.Erholung:
                    Icon.sprite = ErholungSprite;
                    break;
            }
        }
    }
}
