/*
 * Serializable data pairing an interaction hint type with a UI GameObject and an arrow type.
 */
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
    [System.Serializable]
    public class TutorialHintUi
    {
        public InteractionTutorialHintType InteractionType;
        public GameObject UiElement;
        public TutorialArrowType ArrowType;
    }
}
