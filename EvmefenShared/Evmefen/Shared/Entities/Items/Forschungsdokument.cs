/*
 * Research document item that adds only a list of result strings. It keeps the base validation,
 * and the constructor starts Results as an empty list for objects created in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class Forschungsdokument : Item
    {
        public Forschungsdokument()
        {
            Results = new List<string>();
        }

        public override EntityType Type
        {
            get { return EntityType.Forschungsdokument; }
        }

        [DataMember]
        public List<string> Results { get; set; }
    }
}
