/*
 * Abstract base for every item kind. It holds the shared data-contract fields (id, active flag,
 * texts, icon, rarity), makes each subclass report its EntityType, and builds a string key from
 * type and id. Validation runs through HasError, where an empty string means no error. Subclasses
 * check their own rules first and fall back to this base result.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public abstract class Item:IIdentifier,IErrorHandling
    {
        protected Item()
        {
            Name = string.Empty;
            IsActive = true;
        }

        #region IIdentifier Members

        [DataMember]
        public long Id { get; set; }

        #endregion

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Beschreibung { get; set; }

        [DataMember]
        public string Kurzbeschreibung { get; set; }

        [DataMember]
        public string Flufftext { get; set; }

        [DataMember]
        public string Icon { get; set; }

        [DataMember]
        public Raritaetsstufe Raritaetsstufe { get; set; }

        public string UniqueId
        {
            get
            {
                // Enum name plus id, so an item of type LootboxRef with Id 7 gives "LootboxRef_7".
                // Other entities match their references against this form.
                return Type.ToString() + "_" + Id.ToString();
            }
        }


        #region IHasUniqueRef Members

        public abstract EntityType Type { get; }

        #endregion

        #region IErrorHandling Members

        public virtual string HasError(DatapackageErrorHandling errorHandling)
        {
            return string.Empty;
        }

        #endregion
    }
}
