using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities.Spieleralterung
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Karrieren ende State.
    /// </summary>
    [Serializable]
    [DataContract]
    public class KarriereEndeState
    {
        /// <summary>
        /// The list starts empty, so a new state holds no players rather than null.
        /// </summary>
        public KarriereEndeState()
        {
            SpielerInKarriereEnde = new List<Fussballspieler>();
        }
        /// <summary>
        /// Gets or sets the spieler in karriere ende.
        /// </summary>
        /// <value>
        /// The spieler in karriere ende.
        /// </value>
        [DataMember]
        public List<Fussballspieler> SpielerInKarriereEnde { get; set; }
    }
}
