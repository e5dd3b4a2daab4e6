/*
 * Looks up a Unity Sprite icon by its string name.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Flags
{
    public interface IFlagAssetBundle
    {
        Sprite GetIcon(string name);
    }
}
