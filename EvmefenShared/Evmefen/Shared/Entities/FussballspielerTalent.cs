/*
 * Configuration of one player talent tier. It holds base age and freshness, slot unlock ranges, an
 * upgrade table keyed by player strength, and career-end and aging settings. The constructor
 * creates every collection and sub-configuration, but deserialization or setters can still replace
 * them. HasError runs its checks in a fixed order and returns the first failure message, or an
 * empty string when all checks pass. Its last steps delegate to the aging configuration and then
 * to the career-end configuration.
 */
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Entities.Spieleralterung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class FussballspielerTalent : IErrorHandling
	{
		public FussballspielerTalent()
		{
			FreischaltungFaehigkeitsSlots = new List<MinMaxValue>();
			FussballspielerAufwertung = new Dictionary<int, FussballspielerAufwertungEntry>();
			KarriereEndeConfiguration = new KarriereEndeConfiguration();
			AlterungsEffektKonfiguration = new AlterungsEffektKonfiguration();
		}

		[DataMember]
		public Enums.FussballspielerTalentStufe Stufe { get; set; }

		[DataMember]
		public int BasisAlter { get; set; }

		[DataMember]
		public int BasisMaxFrische { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public List<MinMaxValue> FreischaltungFaehigkeitsSlots { get; set; }

		[DataMember]
		public KarriereEndeConfiguration KarriereEndeConfiguration { get; set; }

		[DataMember]
		public Dictionary<int, FussballspielerAufwertungEntry> FussballspielerAufwertung { get; set; }

		[DataMember]
		public AlterungsEffektKonfiguration AlterungsEffektKonfiguration { get; set; }

		public string HasError(DatapackageErrorHandling datapackageErrorHandling)
		{
			// This check has to come first: it guarantees the Max calls below never run on an
			// empty dictionary, where they would throw.
			if (FussballspielerAufwertung.Count < 2)
			{
				return $"FussballspielerTalentId : {Stufe}. Mindestens 2 Aufwertungen müssen gesetzt sein.";
			}

			if (FussballspielerAufwertung.Any(x => x.Key == 0))
			{
				return $"FussballspielerTalentId : {Stufe}. Es wurde eine Fussballspieler Aufwertung mit Spielerstärke '0' definiert. Dies darf nicht sein.";
			}

			// Example: keys {1,2} pass. Keys {-1,1} pass the count and zero checks but fail here,
			// because their maximum is 1.
			if (FussballspielerAufwertung.Max(x => x.Key) <= 1)
			{
				return $"FussballspielerTalentId : {Stufe}. Maximale Spielerstärke muss größer als 1 sein.";
			}

			if (string.IsNullOrEmpty(Name))
			{
				return $"FussballspielerTalentId : {Stufe}. Name muss gesetzt sein.";
			}

			// This null check has to run before the Min/Max comparison below, or that comparison
			// would dereference null.
			if (KarriereEndeConfiguration == null || KarriereEndeConfiguration.KarriereEnde == null)
			{
				return "Bitte eine KarriereEndeConfiguration angeben";
			}

			// Min equal to Max passes this check. KarriereEndeConfiguration.HasError later rejects
			// it, because that method requires Min to be strictly less than Max.
			if (KarriereEndeConfiguration.KarriereEnde.Min > KarriereEndeConfiguration.KarriereEnde.Max)
				return $"FussballspielerTalentId {Stufe} hat den Fehler: KarriereendeMit Min > Max.";

			if (BasisAlter == 0)
			{
				return "Basisalter ist 0 das ist unzulässig";
			}

			if (BasisMaxFrische == 0)
			{
				return "BasisMaxFrische ist 0 das ist unzulässig";
			}

			// Every level from 1 up to the highest key must be present. For example, keys {1,2,4}
			// fail with the message for level 3.
			var maxSpielerstaerke = FussballspielerAufwertung.Max(x => x.Key);
			for (var i = 1; i <= maxSpielerstaerke; i++)
			{
				if (!FussballspielerAufwertung.ContainsKey(i))
				{
					return $"Es fehlt die FussballspielerAufwertung für Level {i}.";
				}
			}

			// The null-conditional yields null when the configuration is missing, and
			// IsNullOrEmpty treats null as no error.
			var alterungsEffektConfigError = AlterungsEffektKonfiguration?.HasError();
			if (!string.IsNullOrEmpty(alterungsEffektConfigError))
			{
				return alterungsEffektConfigError;
			}

			var kEndeConfigError = KarriereEndeConfiguration?.HasError();
			if (!string.IsNullOrEmpty(kEndeConfigError))
			{
				return kEndeConfigError;
			}

			return string.Empty;
		}
	}
}
