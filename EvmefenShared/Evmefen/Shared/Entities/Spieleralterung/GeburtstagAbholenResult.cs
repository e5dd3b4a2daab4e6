/*
 * Carries the result of GeburtstageAbholen as a data contract. That method replaces Team with the
 * caller's list and adds the players it removes from it to FussballspielerKarriereende.
 * Nachwuchsspieler starts empty, and that method does not fill it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Spieleralterung
{
    [DataContract]
    public class GeburtstagAbholenResult
    {
        public GeburtstagAbholenResult()
        {
            Team = new List<Fussballspieler>();
            FussballspielerKarriereende = new List<Fussballspieler>();
            Nachwuchsspieler = new System.Collections.Generic.List<Fussballspieler>();
        }

        [DataMember]
        public List<Fussballspieler> Team { get; set; }

        [DataMember]
        public List<Fussballspieler> FussballspielerKarriereende { get; set; }

        [DataMember]
        public List<Fussballspieler> Nachwuchsspieler { get; set; }
    }
}
