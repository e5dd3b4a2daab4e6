using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Spieleralterung
{
    /// <summary>
    /// Contains a age value and for this age an increase of the maxfrische
    /// </summary>
    [Serializable]
    [DataContract]
    public class AlterungsEffekt
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlterungsEffekt"/> class.
        /// </summary>
        public AlterungsEffekt()
        {
        }

        /// <summary>
        /// Gets or sets the spieleralter.
        /// </summary>
        /// <value>
        /// The spieleralter.
        /// </value>
        [DataMember]
        public MinMaxValue Spieleralter { get; set; }

        /// <summary>
        /// Gets or sets the max frische bonus.
        /// </summary>
        /// <value>
        /// The max frische bonus.
        /// </value>
        [DataMember]
        public int MaxFrischeBonus { get; set; }

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <returns></returns>
        public string HasError()
        {
            // Spieleralter must be set, or this throws. Min equal to Max is allowed and describes
            // a single age; only Min greater than Max is rejected.
            if (this.Spieleralter.Min > this.Spieleralter.Max)
            {
                return string.Format("SpieleralterungState, Spieleralter Min: {0} > Spieleralter Max: {1}",
                    this.Spieleralter.Min,
                    this.Spieleralter.Max);
            }

            return string.Empty;
        }
    }
}
