/*
 * Item carrying a new tick value, which is checked to be non-negative before the base check runs.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class Motivationsbonus : Item
    {
        public override EntityType Type
        {
            get { return EntityType.Motivationsbonus; }
        }

        [DataMember]
        public int NeuerTickWert { get; set; }

        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Zero is allowed and only negative values are rejected. The first failing rule
            // returns its message.
            if (NeuerTickWert < 0)
            {
                return "NeuerTickWert darf nicht kleiner als 0 sein.";
            }

            return base.HasError(datapackageErrorHandling);
        }
    }
}
