/*
 * Per-position player generation settings, pairing a football player position with a card chance
 * factor range that HasError checks for order.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class FussballspielerGenerierung : IErrorHandling
    {
        public FussballspielerGenerierung()
        {
            // Starts the range at 0..0, so HasError can read Min and Max on a newly constructed
            // instance without a null check.
            KartenChancenfaktor = new MinMaxValue();
        }

        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public MinMaxValue KartenChancenfaktor { get; set; }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Only an inverted range fails; an equal pair such as 5..5 passes, and the message
            // names the position.
            if (KartenChancenfaktor.Min > KartenChancenfaktor.Max)
            {
                return string.Format("FussballspielerGenerierung {0} hat den Fehler: KartenChancenfaktor Min > Max.", Position.ToString());
            }

            return string.Empty;
        }
    }
}
