/*
 * Serializable pairing of a Name with a string-to-string Translations dictionary.
 */
using System;
using System.Collections.Generic;

namespace Evmefen.Shared
{
    [Serializable]
    public class Translation
    {
        public string Name { get; set; }
        public Dictionary<string, string> Translations { get; set; }
    }

}
