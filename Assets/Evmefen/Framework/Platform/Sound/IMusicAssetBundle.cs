/*
 * Music source that lists title names and returns an AudioClip by name.
 */
using UnityEngine;

namespace Evmefen.Framework.Platform.Sound
{
    public interface IMusicAssetBundle
    {
        string[] GetTitleNames();
        AudioClip GetClip(string name);
    }
}
