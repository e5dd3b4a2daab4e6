using System;

using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class FaehigkeitsslotWrapper : EntityWrapper<FaehigkeitsSlot>
	{
		public FaehigkeitsslotWrapper(FaehigkeitsSlot faehigkeitsSlot)
		{
			this.Entity = faehigkeitsSlot;
		}

		public Spielerfaehigkeit Faehigkeit{ set; get; }

		/// <summary>
		/// Das Trainingsitem, das die Fähigkeit trainiert
		/// </summary>
		public TrainingsItem Item{ set; get; }

		public Boolean IsMaxLevel{ set; get; }

		/// <summary>
		/// Gibt die Effektstärke der Fähigkeit auf ihrem derzeitigen Level zurück
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetEffektStaerke()
		{
			// Effect strength comes from the table entry for the slot's current Faehigkeitslevel.
			FaehigkeitsLevel level;

			// Returns 0 when no ability is set or its table has no entry for this level.
			if (this.Faehigkeit == null || !this.Faehigkeit.EffektstaerkeProFaehigkeitslevel.TryGetValue(this.Entity.Faehigkeitslevel, out level))
			{
				return 0;
			}

			return level.Effektstaerke;
		}
	}
}
