/*
 * Serializable group of one star's image, canvas and particle system, edited together as one entry
 * in the Unity inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    [System.Serializable]
    public class StarEntity
    {
        public Image StarImage;
        public Canvas SarCanvas;
        public ParticleSystem ParticleSystem;
    }
}
