using System.Collections.Generic;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// An object for each part of the team (goal, defence, midfield, attack), set in the scene.
    /// </summary>
    public class FussballspielerMannschaftsteilDictionary : Dictionary<Mannschaftsteil, GameObject>
    {
    }
}
