/*
 * Wraps a football player entity with the state the screens need: flags, limits, training, career
 * and skill-slot data. Most of it is plain settable properties, filled by
 * FussballspielerCandidateBuilder through CreateInstance. A few members are computed on each read
 * from the wrapped entity, so Entity must be set before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class FussballspielerCandidate : EntityWrapper<Fussballspieler>
	{
		public FussballspielerCandidate()
		{
			// The slot list starts empty rather than null.
			this.FaehigkeitenSlots = new List<FaehigkeitsslotWrapper>();
		}

		public List<FaehigkeitsslotWrapper> FaehigkeitenSlots{ set; get; }

		public Boolean IsEnemy{ set; get; }
		public Boolean IsGesperrt{ set; get; }
		public Boolean IsInTraining{ set; get; }
		public Boolean CanAufwerten{ set; get; }
		public Boolean HasEnoughCashForAufwertung{ set; get; }

		public MalusFussballspielerPositionen MalusPositionen{ set; get; }
		public Int32 MaxTp{ set; get; }
		public Int32 MaxXp{ set; get; }

		public Int32 NextSpielerstaerkeClublevelPunkte{ set; get; }
		public Int32 NextSpielerstaerkeFrischePunkte{ set; get; }
		public Int32 NextSpielerstaerkeFaehigkeitsSlots{ set; get; }

		public Trainingsablauf CurrentRunningTraining{ set; get; }
		public TrainingsitemWrapper CurrentRunningTrainingItem{ set; get; }
		public Trainingskonfiguration Trainingskonfiguration{ set; get; }

		public Int32 AufwertungenPossibleWithoutResourcesAmount{ set; get; }

		public TimeSpan TimeToNextBirthday{ set; get; }
		public Int32 NextBonusFrische{ set; get; }
		public Int32 CurrentBonusFrische{ set; get; }

		public Boolean IsLastRegularYear{ set; get; }
		public Boolean IsLastYearWithKarriereVerlaengern{ set; get; }
		public Boolean CanKarriereVerlaengern{ set; get; }
		public Boolean IsKarriereEnde{ set; get; }
		public Int32 KarriereVerlaengernCost{ set; get; }

		/// <summary>
		/// Um wie viele Jahre eine Karriereverlängerung das Karriereende hinausschiebt
		/// </summary>
		public Int32 KarriereVerlaengernValue
		{
			get
			{
				// Always one year.
				return 1;
			}
		}

		public Int32 StaerkeBonus{ set; get; }

		public Guid Id
		{
			get
			{
				// This identity is what the disabling rules compare candidates by; it reads
				// through Entity.
				return this.Entity.Id;
			}
		}

		public Int32 Age
		{
			get
			{
				return this.Entity.Alter;
			}
		}

		public Fussballspielerposition NormalizedPosition
		{
			get
			{
				// Computed through the Normalize extension on each read.
				return this.Entity.Position.Normalize();
			}
		}

		public static FussballspielerCandidate CreateInstance(FussballspielerCandidateBuilder builder, Boolean isEnemy = false)
		{
			// A fresh candidate is handed to the builder, with isEnemy false unless given.
			return builder.Build(new FussballspielerCandidate(), isEnemy);
		}

		/// <summary>
		/// Prüft ob die Frische des Spielers für ein Spiel mit den übergebenen Frischekosten reicht
		/// </summary>
		/// <param name="frischeKosten">Int32</param>
		/// <returns>Boolean</returns>
		public Boolean HasEnoughFrischeForSpiel(Int32 frischeKosten)
		{
			return this.Entity.HasEnoughFrische(frischeKosten);
		}

		/// <summary>
		/// Gibt die Anzahl der Fähigkeitsslots zurück, die mit der derzeitigen Spielerstärke freigeschaltet sind
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetUnlockedFaehigkeitsSlotCount()
		{
			// Counts the slots whose unlock strength is at most the current strength: thresholds
			// 10, 20 and 30 with strength 20 give 2.
			return this.Entity.FaehigkeitsSlots.Count(x => x.FreischaltungSpielerstaerke <= this.Entity.Spielerstaerke);
		}

		/// <summary>
		/// Gibt die Kosten für das Aufwerten der Fähigkeit auf das nächste Level zurück
		/// </summary>
		/// <param name="wrapper">FaehigkeitsslotWrapper</param>
		/// <returns>Int32</returns>
		public Int32 GetFaehigkeitAufwertenCost(FaehigkeitsslotWrapper wrapper)
		{
			if (wrapper.Faehigkeit == null)
			{
				// A missing skill gives cost 0, the same as a free upgrade.
				return 0;
			}

			FaehigkeitsLevel level;

			if (!wrapper.Faehigkeit.EffektstaerkeProFaehigkeitslevel.TryGetValue(wrapper.Entity.Faehigkeitslevel, out level))
			{
				// A current level missing from the skill's level table also gives 0.
				return 0;
			}

			// The cost is read from the entry for the current level, so level 2 reads entry 2's
			// UpgradeKosten.
			return level.UpgradeKosten;
		}
	}
}
