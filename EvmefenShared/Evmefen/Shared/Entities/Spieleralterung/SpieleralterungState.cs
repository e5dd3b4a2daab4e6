using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Spieleralterung;
namespace Evmefen.Shared.Entities.Spieleralterung
{
    /// <summary>
    /// Contains the state of the Spieleralterung.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SpieleralterungState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpieleralterungState"/> class.
        /// </summary>
        public SpieleralterungState()
        {
        }

        /// <summary>
        /// Gets or sets the inactivity start date.
        /// </summary>
        /// <value>
        /// The inactivity start date.
        /// </value>
        [DataMember]
        public DateTime InactivityStartDate { get; set; }

        /// <summary>
        /// Gets or sets the next geburtstag.
        /// </summary>
        /// <value>
        /// The next geburtstag.
        /// </value> 
        [DataMember]
        public DateTime NextGeburtstag { get; set; }
    }

}
