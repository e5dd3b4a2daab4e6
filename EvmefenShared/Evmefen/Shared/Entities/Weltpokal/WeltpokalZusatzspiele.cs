/*
 * Lists the extra games a Stufe offers, in purchase order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalZusatzspiele
    {
        [DataMember]
        public List<WeltpokalZusatzspiel> Zusatzspiele { get; set; }

        /// <summary>
        /// The list has no default, so a null list counts as 0 extra games.
        /// </summary>
        public int AnzahlZusatzSpiele
        {
            get
            {
                if (Zusatzspiele != null)
                {
                    return Zusatzspiele.Count;
                }

                return 0;
            }
        }
    }
}
