/*
 * Serializable pairing of a scene transform with a tutorial hint type, editable in the Unity
 * inspector.
 */
using System;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    [Serializable]
    public class TutorialHintGameWorld
    {
        public Transform GameWorldTarget;
        public InteractionTutorialHintType Type;
    }
}
