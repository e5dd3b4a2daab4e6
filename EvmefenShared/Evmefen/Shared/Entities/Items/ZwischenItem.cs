/*
 * Intermediate item whose resource cost must be present and paid in PrilazaCoins before the base
 * check applies.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class ZwischenItem : Item
    {
        public override EntityType Type
        {
            get { return EntityType.ZwischenItem; }
        }

        [DataMember]
        public Resource Cost { get; set; }

        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // The missing cost is checked first, so Cost.Type is read only on a non-null cost.
            // Messages name the item by UniqueId, for example "ZwischenItem_3".
            if (Cost == null)
                return string.Format("Zwischenitem: {0} muss Kosten beinhalten.", UniqueId);
            else if (Cost.Type != ResourceType.PrilazaCoins)
                return string.Format("Zwischenitem: {0} darf nur mit der währung bezahlt werden: {1} .", UniqueId, ResourceType.PrilazaCoins.ToString());

            return base.HasError(datapackageErrorHandling);
        }
    }
}
