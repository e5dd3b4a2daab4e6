using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Sound;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// The clip of each goal series (Torserie) sound, set in the scene.
    /// </summary>
    public class TorserieSoundsDictionary : Dictionary<TorserieSounds, AudioClip>
    {
    }
}
