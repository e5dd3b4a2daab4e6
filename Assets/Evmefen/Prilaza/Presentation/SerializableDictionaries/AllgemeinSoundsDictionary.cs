using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Sound;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// The clip of each general sound, set in the scene.
    /// </summary>
    public class AllgemeinSoundsDictionary : Dictionary<AllgemeinSoundEvents, AudioClip>
    {
    }
}
