using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// The status icon of a player card for each status, set in the scene.
    /// </summary>
    public class FussballspielerStatusIconDictionary : Dictionary<FussballspielerStatus, Sprite>
    {
    }
}
