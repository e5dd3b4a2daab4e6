namespace Evmefen.Shared.Entities.Items
{
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>
    /// A Taktikitem for the def taktik.
    /// </summary>
    public class TaktikItemDefensiv : TaktikItemBase
    {
        /// <summary>
        /// Gets or sets the initial taktik bonus gegner.
        /// </summary>
        /// <value>
        /// The initial taktik bonus enemy.
        /// </value>
        [DataMember]
        public int InitialTaktikBonusGegner { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override EntityType Type
        {
            // The value is fixed for this subclass. Validation and effect summing come unchanged
            // from TaktikItemBase; only this Type and InitialTaktikBonusGegner differ.
            get
            {
                return EntityType.TaktikItemDefensiv;
            }
        }
    }
}
