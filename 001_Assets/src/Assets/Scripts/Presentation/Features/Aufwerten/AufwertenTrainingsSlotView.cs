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

        public void UpdateView(TrainingsitemTyp type)
        {
            switch (type)
            {
                case TrainingsitemTyp.Standard:
                    Icon.sprite = StandardTrainingSprite;
                    break;
                case TrainingsitemTyp.Faehigkeit:
                    Icon.sprite = FaehigkeitSprite;
                    break;
                case TrainingsitemTyp.Kondition:
                    Icon.sprite = KonditionSprite;
                    break;
                case TrainingsitemTyp.Erholung:
                    Icon.sprite = ErholungSprite;
                    break;
            }
        }
    }
}
