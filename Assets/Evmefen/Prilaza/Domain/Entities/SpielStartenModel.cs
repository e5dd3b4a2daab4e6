/*
 * Collects the checks made before a match starts, along with the opponent, the lineup and the club
 * name. It answers whether the match may start and which opponent name to show.
 */
using System;
using System.Collections.Generic;

using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class SpielStartenModel
	{
		public GegenspielerWrapper GegenspielerWrapper;
		public List<AufstellungsModelData> CurrentAufstellung;
		public String ClubName;

		public Boolean IsStartMatchBlockedByTraining;
		public Boolean IsTorwartInAufstellung;
		public Boolean AllSpielerHaveEnoughFrische;
		public Boolean EnoughFussballspieler;
		public Boolean HasSperrzeiten;

		/// <summary>
		/// These four per-area flags do not enter IsStartMatchPossible.
		/// </summary>
		public Boolean IsAngriffOk;
		public Boolean IsMittelFeldOk;
		public Boolean IsAbwehrOk;
		public Boolean IsTorwartOk;

		/// <summary>
		/// Das Spiel kann gestartet werden, wenn keine der Bedingungen es verhindert
		/// </summary>
		/// <returns>Boolean</returns>
		public Boolean IsStartMatchPossible()
		{
			// All five conditions must hold, so any single failed check blocks the start.
			return this.IsTorwartInAufstellung && !this.IsStartMatchBlockedByTraining && this.AllSpielerHaveEnoughFrische && this.EnoughFussballspieler && !this.HasSperrzeiten;
		}

		public String GetGegenspielerName()
		{
			String teamName = this.GegenspielerWrapper.Entity.TeamInfo.TeamName;

			// A null or empty team name falls back to the localized default club name.
			if (String.IsNullOrEmpty(teamName))
			{
				return IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_");
			}

			return teamName;
		}
	}
}
