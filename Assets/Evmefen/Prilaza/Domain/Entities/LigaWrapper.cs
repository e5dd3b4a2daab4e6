using System;
using System.Collections.Generic;
using System.Linq;

using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	/// <summary>
	/// Wraps a Liga. All timing checks compare DateTime.UtcNow against LigaStartTime and
	/// LigaFinishTime, so both must be in UTC.
	/// </summary>
	public class LigaWrapper : EntityWrapper<Liga>
	{
		public Guid					OwnTeamId;

		public LigaKonfiguration	Konfiguration;
		public DateTime				LigaStartTime;
		public DateTime				LigaFinishTime;

		public Boolean				IsFreigeschaltet;
		public Int32				CurrentLigaLevel;

		public Boolean IsActive
		{
			get
			{
				// The start is inclusive and the finish exclusive. A missing entity or an empty Id
				// always counts as inactive.
				return Entity != null && Entity.Id != Guid.Empty && DateTime.UtcNow >= LigaStartTime && DateTime.UtcNow < LigaFinishTime;
			}
		}

		public Boolean HasLigaStarted
		{
			get 
			{
				// True from the exact start time onward, because a remaining time of zero counts
				// as started.
				return GetTimeToNextLiga ().TotalSeconds <= 0;
			}
		}

		public Boolean HasLigaEnded
		{
			get  
			{
				// Strictly after the finish. At exactly LigaFinishTime the liga is neither active
				// nor ended.
				return DateTime.UtcNow > LigaFinishTime;
			}
		}

		public Boolean HasLigaEnoughParticipants
		{
			get
			{
				// Participants are the Teams entries, compared against AnzahlTeamsProLiga from the
				// configuration.
				return Entity.Teams.Count >= Konfiguration.AnzahlTeamsProLiga;
			}
		}

		public static LigaWrapper CreateInstance(LigaWrapperBuilder builder)
		{
			return builder.Build(new LigaWrapper());
		}

		/// <summary>
		/// Gibt den derzeitigen offenen Spieltag Index zurück
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetCurrentSpieltag()
		{
			List<LigaSpieltag> lstSpieltage = this.Entity.Spieltage;

			// The query is deferred, so Any and Min each evaluate IsSpielOver again against the
			// current time.
			var spieltageNotOver = lstSpieltage.Where(x => !this.IsSpielOver(x.Tag));

			if (!spieltageNotOver.Any())
			{
				return 0;
			}

			return spieltageNotOver.Min(x => x.Tag);
		}

		/// <summary>
		/// Gibt die gesamte derzeitig verbleibende LigaZeit zurück
		/// </summary>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetRemainingLigaTime()
		{
			// Negative once the liga has finished.
			return this.LigaFinishTime - DateTime.UtcNow;
		}

		/// <summary>
		/// Gibt die gesamte verbleibende Zeit bis zum nächsten Liga Start zurück
		/// </summary>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetTimeToNextLiga()
		{
			// Negative once the liga has started; HasLigaStarted relies on this.
			return this.LigaStartTime - DateTime.UtcNow;
		}

		/// <summary>
		/// Gibt die bereits vergangene LigaZeit zurück
		/// </summary>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetElapsedLigaTime()
		{
			// Every Spieltag window below is measured as an offset from LigaStartTime.
			return DateTime.UtcNow - this.LigaStartTime;
		}

		/// <summary>
		/// Prüft ob das übergebene SpielTag verfügbar ist
		/// </summary>
		/// <param name="tag">Int32</param>
		/// <returns>Boolean</returns>
		public Boolean IsSpielVerfuegbar(Int32 tag)
		{
			// The tag is mapped to its Spieltag group, and the group's offsets set the window.
			Int32 index = this.Konfiguration.GetSpieltagGruppe(tag);
			TimeSpan ifSpielShouldStart  = this.Konfiguration.ZeitBisHeimspielAnpfeifen(index);
			TimeSpan ifSpielShouldEnd  = this.Konfiguration.ZeitBisHeimspielAbgelaufen(index);
			TimeSpan elapsedTime = this.GetElapsedLigaTime();

			// The window is half-open, from kickoff inclusive to expiry exclusive.
			return ifSpielShouldStart <= elapsedTime && elapsedTime < ifSpielShouldEnd;
		}

		/// <summary>
		/// Prüft ob das Spiel an diesem Spieltag noch in Vorbereitung ist
		/// </summary>
		/// <param name="tag">Int32</param>
		/// <returns>Boolean</returns>
		public Boolean IsSpielInVorbereitung(Int32 tag)
		{
			Int32 index = this.Konfiguration.GetSpieltagGruppe(tag);
			TimeSpan ifSpielShouldStart  = this.Konfiguration.ZeitBisHeimspielAnpfeifen(index);
			TimeSpan elapsedTime = this.GetElapsedLigaTime();

			return elapsedTime < ifSpielShouldStart;
		}

		/// <summary>
		/// Gibt die verbleibende Zeit für Vorbereitung zurüc
		/// </summary>
		/// <param name="tag">Int32</param>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetRemainingTimeForVorbereitung(Int32 tag)
		{
			Int32 index = this.Konfiguration.GetSpieltagGruppe(tag);
			TimeSpan ifSpielShouldStart  = this.Konfiguration.ZeitBisHeimspielAnpfeifen(index);
			TimeSpan elapsedTime = this.GetElapsedLigaTime();

			// Becomes negative once kickoff has passed.
			return ifSpielShouldStart - elapsedTime;
		}

		/// <summary>
		/// Gibt die verbleibende Zeit für das Spiel zurück
		/// </summary>
		/// <param name="tag">Int32</param>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetRemainingSpielTime(Int32 tag)
		{
			Int32 index = this.Konfiguration.GetSpieltagGruppe(tag);
			TimeSpan end  = this.Konfiguration.ZeitBisHeimspielAbgelaufen(index);
			TimeSpan elapsedTime = this.GetElapsedLigaTime();

			// Becomes negative once the game time has run out.
			return end - elapsedTime;
		}

		public String GetTeamName(Guid teamId)
		{
			// Returns the localized standard club name when the team is not in the liga or its
			// name is empty.
			LigaTeam team = Entity.Teams.FirstOrDefault(x => x.TeamId == teamId);

			if (team == null || String.IsNullOrEmpty(team.TeamName))
			{
				return IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_");
			}

			return team.TeamName;
		}

		public int GetClublevel(Guid teamId)
		{
			LigaTeam team = Entity.Teams.FirstOrDefault(x => x.TeamId == teamId);

			// The club level is the team's Fame, or 0 when the team is not found.
			return team != null ? team.Fame : 0;
		}

		public Int32 GetOwnClublevel()
		{
			return GetClublevel(OwnTeamId);
		}

		/// <summary>
		/// Prüft ob ein übergebenes Spiel ein Spiel vom eigenen Team ist
		/// </summary>
		/// <param name="spiel">LigaSpiel</param>
		/// <returns>Boolean</returns>
		public Boolean IsOwnSpiel(LigaSpiel spiel)
		{
			return spiel.Heim == this.OwnTeamId || spiel.Auswaerts == this.OwnTeamId;
		}

		/// <summary>
		/// Prüft ob ein übergebenes Spiel ein Spiel vom eigenen Team als Heimspiel ist
		/// </summary>
		/// <param name="spiel">LigaSpiel</param>
		/// <returns>Boolean</returns>
		public Boolean IsHeimSpiel(LigaSpiel spiel)
		{
			return spiel.Heim == this.OwnTeamId;
		}

		/// <summary>
		/// Prüft ob ein bestimmtes Spiel vorbei ist
		/// </summary>
		/// <param name="tag">Int32</param>
		/// <returns>Boolean</returns>
		public Boolean IsSpielOver(Int32 tag)
		{
			Int32 index = this.Konfiguration.GetSpieltagGruppe(tag);
			TimeSpan spielEnde = this.Konfiguration.ZeitBisHeimspielAbgelaufen(index);
			TimeSpan elapsedTime = this.GetElapsedLigaTime();

			// Strictly greater, so at exactly the expiry offset the game is neither available nor
			// over.
			return elapsedTime > spielEnde;
		}

		/// <summary>
		/// Gibt alle anstehenden Spiele in der Liga zurück
		/// </summary>
		/// <returns>List<LigaSpielWrapper></returns>
		public List<LigaSpielWrapper> GetAnstehendeSpiele()
		{
			List<LigaSpielWrapper> ret = new List<LigaSpielWrapper>();

			foreach (LigaSpieltag spieltag in this.Entity.Spieltage)
			{
				foreach (LigaSpiel spiel in spieltag.Spiele)
				{
					// Only unplayed home games of the own team are listed. Games marked
					// NichtAntritt are left out.
					if (spiel.NichtAntritt) continue;
					if (spiel.LigaErgebnis != Shared.Enums.LigaSpielErgebnis.Ungespielt) continue;
					if (!this.IsOwnSpiel(spiel)) continue;
					if (!this.IsHeimSpiel(spiel)) continue;

					ret.Add(new LigaSpielWrapper() { Entity = spiel, Spieltag = spieltag.Tag });
				}
			}

			return ret;
		}

		/// <summary>
		/// Gibt alle historischen Spiele zurück
		/// </summary>
		/// <returns>List<LigaSpielWrapper></returns>
		public List<LigaSpielWrapper> GetVergangeneSpiele()
		{
			List<LigaSpielWrapper> ret = new List<LigaSpielWrapper>();

			foreach (LigaSpieltag spieltag in this.Entity.Spieltage)
			{
				foreach (LigaSpiel spiel in spieltag.Spiele)
				{
					// Any game with a result counts, including NichtAntritt games, but only the
					// own team's home games are listed.
					if (spiel.LigaErgebnis == Shared.Enums.LigaSpielErgebnis.Ungespielt) continue;
					if (!this.IsOwnSpiel(spiel)) continue;
					if (!this.IsHeimSpiel(spiel)) continue;

					ret.Add(new LigaSpielWrapper() { Entity = spiel, Spieltag = spieltag.Tag});
				}
			}

			return ret;
		}

		/// <summary>
		/// Gibt die derzeinge eigene Position innerhalb der Tabelle zurück.
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetOwnLigaPosition()
		{
			return this.GetLigaPosition(this.OwnTeamId);
		}

		/// <summary>
		/// Gibt den Gegenerischen Platz zurück.
		/// Wichtig ist, dass das Spiel validiert ist.
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetEnemyLigaPosition(Int32 spieltag)
		{
			LigaSpiel spiel = this.Entity.GetLigaspielIfValidToStart(spieltag, this.OwnTeamId);
			// Takes the away team of the validated game as the opponent.
			return GetLigaPosition(spiel.Auswaerts);
		}

		/// <summary>
		/// Gibt die LigaPosition für ein bestimmtes Team zurück
		/// </summary>
		/// <param name="teamId">Guid</param>
		/// <returns>Int32</returns>
		public Int32 GetLigaPosition(Guid teamId)
		{
			// The position is the 1-based index in the order GetLigaTabelle returns. Returns 0
			// when the team is not in the table.
			List<LigaTabelleEntry> lstTabelle = this.Entity.GetLigaTabelle().ToList();

			for (int i = 0; i < lstTabelle.Count; i++) 
			{
				LigaTabelleEntry team = lstTabelle[i];

				if (team.TeamId == teamId)
				{
					return i + 1;
				}
			}

			return 0;
		}

		/// <summary>
		/// Gibt das LigaSpiel für das eigene Team zurück
		/// </summary>
		/// <param name="spielTag">Int32</param>
		/// <returns>LigaSpiel</returns>
		public LigaSpiel GetLigaSpiel(Int32 spielTag)
		{
			// spielTag is a list index into Spieltage, not a match against Tag. Returns null when
			// the own team has no game on that day.
			return this.Entity.Spieltage[spielTag].Spiele.FirstOrDefault(this.IsOwnSpiel);
		}

		/// <summary>
		/// Gibt den Team Namen des Gegners zurück
		/// </summary>
		/// <param name="spielTag">Int32</param>
		/// <returns>String</returns>
		public String GetEnemyTeamName(Int32 spielTag)
		{
			// The game can be null when the own team does not play that day. The overload below
			// dereferences it.
			LigaSpiel spiel = this.GetLigaSpiel(spielTag);
			
			return GetEnemyTeamName(spiel);
		}

		/// <summary>
		/// Gibt den Team Namen des Gegners zurück
		/// </summary>
		/// <param name="spiel">LigaSpiel</param>
		/// <returns>String</returns>
		public String GetEnemyTeamName(LigaSpiel spiel)
		{
			// The opponent is whichever side is not the own home side.
			Guid teamId = !this.IsHeimSpiel(spiel) ? spiel.Heim : spiel.Auswaerts;

			return GetTeamName(teamId);
		}

		/// <summary>
		/// Gibt das LigaTeam anhand von TeamID zurück
		/// </summary>
		/// <param name="teamId">Guid</param>
		/// <returns>LigaTeam</returns>
		public LigaTeam GetLigaTeamBy(Guid teamId)
		{
			return this.Entity.Teams.FirstOrDefault (x => x.TeamId == teamId);
		}
	}
}
