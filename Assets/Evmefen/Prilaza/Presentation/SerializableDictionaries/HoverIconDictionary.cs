using System.Collections.Generic;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// The icon name in the hover-icon asset bundle for each hover icon type, set in the scene.
    /// </summary>
    public class HoverIconDictionary : Dictionary<HoverIconTyp, string>
    {
    }
}
