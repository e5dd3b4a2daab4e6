using System.Collections.Generic;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.SerializableDictionaries
{
    /// <summary>
    /// A text for each talent level, set in the scene.
    /// </summary>
    public class TalentTextDictionary : Dictionary<FussballspielerTalentStufe, string>
    {
    }
}
