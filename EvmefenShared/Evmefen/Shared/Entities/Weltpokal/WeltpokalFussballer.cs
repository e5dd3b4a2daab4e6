/*
 * Serializable list of players for the Weltpokal; the constructor starts it empty, so instances
 * made with new never hold a null list.
 */
using System.Collections.Generic;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [System.Runtime.Serialization.DataContract]
    public class WeltpokalFussballer
    {
        public WeltpokalFussballer()
        {
            Fussballspieler = new List<Fussballspieler>();
        }

        [System.Runtime.Serialization.DataMember] public List<Fussballspieler> Fussballspieler { get; set; }
    }
}
