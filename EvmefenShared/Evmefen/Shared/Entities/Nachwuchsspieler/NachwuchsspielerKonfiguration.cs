using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities.Nachwuchsspieler
{
    /// <summary>
    /// Configuration for creating a fussballspieler from an NachwuchsspielerRequest.
    /// </summary>
    [DataContract]
    public class NachwuchsspielerKonfiguration : IErrorHandling
    {
        /// <summary>
        /// Both ranges start as new objects, so code reading Min and Max does not hit null on a
        /// freshly constructed instance.
        /// </summary>
        public NachwuchsspielerKonfiguration()
        {
            FussballspielerStaerke = new Entities.MinMaxValue();
            AbweichungTalent = new Entities.MinMaxValue();
        }
        /// <summary>
        /// Gets or sets the chance in percentage what an Youth player is created from an match.
        /// </summary>
        /// <value>
        /// The chance in percentage.
        /// </value>
        [DataMember]
        public int NachwuchsspielerChance { get; set; }
        /// <summary>
        /// Gets or sets the minimum max of the fussballspielerstaerke.
        /// </summary>
        /// <value>
        /// The minimum max of the fussballspielerstaerke.
        /// </value>
        [DataMember]
        public MinMaxValue FussballspielerStaerke { get; set; }
        /// <summary>
        /// Gets or sets the abweichung talent.
        /// </summary>
        /// <value>
        /// The abweichung talent.
        /// </value>
        [DataMember]
        public MinMaxValue AbweichungTalent { get; set; }
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Only FussballspielerStaerke is validated. A null value passes; otherwise both Min
            // and Max must be at least 1, e.g. Min 0 returns the error.
            if (FussballspielerStaerke != null)
            {
                if (FussballspielerStaerke.Max <= 0 || FussballspielerStaerke.Min <= 0)
                    return "Nachwuchsspielerkonfiguration darf nicht 0 oder unter 0 sein bei Fussballspielerstaerke.";
            }
            return string.Empty;
        }
    }
}
