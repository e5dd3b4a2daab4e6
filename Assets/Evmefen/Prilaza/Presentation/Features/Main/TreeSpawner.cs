/*
 * Holds inspector settings for placing trees: parent, prefab choices, radius, count per click,
 * spacing, and rotation and scale ranges. It has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class TreeSpawner : MonoBehaviour
    {
        public Transform TreeParent;
        public List<GameObject> TreePrefabs;
        public float Radius;
        public int TreeCountPerClick;
        public float MinDistanceToOtherTree;
        public float MinRotation;
        public float MaxRotation;
        public float MinScale;
        public float MaxScale;
    }
}
