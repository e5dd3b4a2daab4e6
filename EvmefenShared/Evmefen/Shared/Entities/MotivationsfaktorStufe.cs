/*
 * Describes one motivation Stufe: the tick value where it begins, multipliers for cash and XP, and
 * an icon and a tooltip. The defaults are tick 0, multipliers of 1.0, which leave a multiplied
 * amount unchanged, and empty strings rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[DataContract]
	[Serializable]
	public class MotivationsfaktorStufe
	{
		public MotivationsfaktorStufe ()
		{
			BeginTickWert = 0;
			CashMultiplikator = 1.0f;
			Icon = String.Empty;
			Tooltip = String.Empty;
			XpMultiplikator = 1.0f;
		}

        #region Icon

        [DataMember]
        public String Icon { get; set; }

        #endregion
        #region Tooltip

        [DataMember]
        public String Tooltip { get; set; }

        #endregion
        #region CashMultiplikator

        [DataMember]
        public float CashMultiplikator { get; set; }

        #endregion
        #region XpMultiplikator

        [DataMember]
        public float XpMultiplikator { get; set; }

        #endregion
        #region BeginTickWert

        [DataMember]
        public Int32 BeginTickWert { get; set; }

        #endregion

    }
}
