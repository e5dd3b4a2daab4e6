using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Sound;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// The clip of each match result sound, set in the scene.
    /// </summary>
    public class ErgebnisSoundsDictionary : Dictionary<ErgebnisSounds, AudioClip>
    {
    }
}
