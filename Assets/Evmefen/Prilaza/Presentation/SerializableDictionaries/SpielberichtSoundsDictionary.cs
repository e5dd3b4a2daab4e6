using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Sound;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// The clip of each match report sound, set in the scene.
    /// </summary>
    public class SpielberichtSoundsDictionary : Dictionary<SpielberichtSounds, AudioClip>
    {
    }
}
