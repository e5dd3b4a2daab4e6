/*
 * Wraps an opponent entity with its current lineup and its candidate players, resolves its playing
 * system from the data package repository, and maps the lineup by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class GegenspielerWrapper : EntityWrapper<Gegenspieler>
	{
		public GegenspielerWrapper()
		{
			this.Fussballspieler = new List<FussballspielerCandidate>();
		}

		public List<AufstellungsModelData> CurrentAufstellung{ set; get; }

		public List<FussballspielerCandidate> Fussballspieler{ set; get; }

		/// <summary>
		/// Das Spielsystem des Gegners
		/// </summary>
		public Spielsystem Spielsystem
		{
			get
			{
				// Looked up anew on each access from the Matchplan's SpielsystemId.
				return IoC.Get<IDataPackageRepository>().GetSpielsystem(this.Entity.Matchplan.SpielsystemId);
			}
		}

		/// <summary>
		/// Gibt die aufgestellten Spieler des Gegners nach Position zurück
		/// </summary>
		/// <returns>Dictionary<Fussballspielerposition, FussballspielerCandidate></returns>
		public Dictionary<Fussballspielerposition, FussballspielerCandidate> GetAufstellung()
		{
			// Skips lineup slots without a candidate. CurrentAufstellung must be set first, and
			// two slots with the same Position make ToDictionary throw.
			return this.CurrentAufstellung.Where(x => x.Candidate != null).ToDictionary(x => x.Position, x => x.Candidate);
		}
	}
}
