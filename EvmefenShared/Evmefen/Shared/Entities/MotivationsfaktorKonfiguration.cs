/*
 * Holds the settings for a motivation factor: a list of Stufen, a tick ceiling, a regeneration
 * interval, a starting value and two signed tick adjustments. The constructor fills in defaults:
 * no Stufen, an interval of one minute, a ceiling of 100, a start value of 50, -1 for friendly
 * games and +1 for regeneration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[DataContract]
	[Serializable]
	public class MotivationsfaktorKonfiguration
	{
		public MotivationsfaktorKonfiguration ()
		{
			Stufen = new List<MotivationsfaktorStufe> ();
			// The interval is built field by field, so the default here is 0 days, 0 hours, 1
			// minute and 0 seconds.
			RegenerationsInterval = new EntityTimeSpan (); 
			RegenerationsInterval.Day = 0;
			RegenerationsInterval.Hour = 0;
			RegenerationsInterval.Minute = 1;
			RegenerationsInterval.Second = 0;
			MaximumTickwert = 100;
			MotivationswertBeiSpielbeginn = 50;
			FreundschaftsspielTickBonus = -1;
			RegenerationsTickBonus = 1;
		}

        #region Stufen

        /// <summary>
        /// This list starts empty, so a fresh configuration defines no Stufen until some are added.
        /// </summary>
        [DataMember]
        public List<MotivationsfaktorStufe> Stufen { get; set; }

        #endregion
        #region MaximumTickwert

        [DataMember]
        public Int32 MaximumTickwert { get; set; }

        #endregion
        #region RegenerationsInterval

        [DataMember]
        public EntityTimeSpan RegenerationsInterval { get; set; }

        #endregion
        #region MotivationswertBeiSpielbeginn

        [DataMember]
        public Int32 MotivationswertBeiSpielbeginn { get; set; }

        #endregion
        #region FreundschaftsspielTickBonus

        [DataMember]
        public Int32 FreundschaftsspielTickBonus { get; set; }

        #endregion
        #region RegenerationsTickBonus

        [DataMember]
        public Int32 RegenerationsTickBonus { get; set; }

        #endregion

    }
}
