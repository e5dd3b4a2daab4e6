using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// Text colours by name, set in the scene (the tokens of coloured loca texts).
    /// </summary>
    public class TextColorDictionary : Dictionary<string, Color>
    {
    }
}
