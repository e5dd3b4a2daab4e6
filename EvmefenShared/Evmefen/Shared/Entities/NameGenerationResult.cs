/*
 * Plain serializable holder of a generated first name, last name and nationality.
 */
using System;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    public class NameGenerationResult
    {
        public string Vorname { get; set; }

        public string Nachname { get; set; }

        public Land Nationalitaet { get; set; }
    }
}
