/*
 * Club name settings as a data contract: the club level required, a length range and a character
 * pattern, with defaults of level 3 and lengths 3 to 10 set in the constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class ClubnameKonfiguration
    {
        public ClubnameKonfiguration()
        {
            this.ClublevelRequired = 3;
            this.MinimumLength = 3;
            this.MaximumLength = 10;
            // The character class admits letters, digits, hyphen, space, period and comma, one or
            // more times, and the pattern has no anchors.
            this.AllowedCharacters = @"[A-Za-z0-9\- \.\,]+";
        }

        [DataMember]
        public int ClublevelRequired { get; set; }

        [DataMember]
        public int MinimumLength { get; set; }

        [DataMember]
        public int MaximumLength { get; set; }

        [DataMember]
        public string AllowedCharacters { get; set; }
    }
}
