namespace Evmefen.Shared.Entities.Items
{
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>
    /// A taktikitem for the offensive Taktik
    /// </summary>
    public class TaktikItemOffensiv : TaktikItemBase
    {
        /// <summary>
        /// Gets or sets the initial taktik bonus selbst.
        /// </summary>
        /// <value>
        /// The initial taktik bonus selbst.
        /// </value>
        [DataMember]
        public int InitialTaktikBonusSelbst { get; set; }
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override EntityType Type
        {
            // The value is fixed for this subclass. Validation and effect summing come unchanged
            // from TaktikItemBase; only this Type and InitialTaktikBonusSelbst differ.
            get
            {
                return EntityType.TaktikItemOffensiv;
            }
        }
    }
}
