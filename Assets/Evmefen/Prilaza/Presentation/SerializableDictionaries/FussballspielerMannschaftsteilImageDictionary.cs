using System.Collections.Generic;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// An image for each part of the team, set in the scene.
    /// </summary>
    public class FussballspielerMannschaftsteilImageDictionary : Dictionary<Mannschaftsteil, Sprite>
    {
    }
}
