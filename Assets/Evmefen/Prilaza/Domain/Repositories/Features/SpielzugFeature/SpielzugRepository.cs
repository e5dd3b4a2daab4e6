/*
 * Builds the display result of one match move and answers score, scorer, fouler and team-name
 * queries over a match report. GetSpielzugResult orients the home and away line-ups by which side
 * owns the move and passes them to PhasenAnalyzer. It copies up to three phase results and the
 * card event into a SpielzugResult, fills the running score through SetTore and then hands the
 * result to the callback. The other public methods read the plain report. They resolve a player by
 * position through the matchplan line-up to an id, and then by that id in the team list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class SpielzugRepository : ISpielzugRepository
	{
		public SpielzugRepository()
		{

		}

		/// <summary>
		/// The callback is invoked at the end of this same call, not deferred.
		/// </summary>
		public void GetSpielzugResult(SpielzugEvent spielzugEvent,SpielberichtWrapper spielbericht, Action<SpielzugResult> callback)
		{
			var spielzugResult = new SpielzugResult();
			spielzugResult.Minute = spielzugEvent.Spielminute;

			// A card is built only from the first phase, and only when the event is of type Karte
			// and has at least one phase; otherwise KartenEvent stays null.
			if (spielzugEvent.SpielzugEventType == SpielzugEventType.Karte && spielzugEvent.Phases.Count > 0)
			{
				var firstPhase = spielzugEvent.Phases[0];

				SpielberichtFussballspielerWrapper verteidiger = null;
				SpielberichtFussballspielerWrapper angreifer = null;
				if (spielzugEvent.Spielzug == Spielzug.HeimSpielzug)
				{
					verteidiger =
						spielbericht.HeimAufstellung.FirstOrDefault(x => x.AufgestelltePosition == firstPhase.Angriff);
					angreifer = spielbericht.AuswaertsAufstellung.FirstOrDefault(x => x.AufgestelltePosition == firstPhase.Abwehr);
				}
				else
				{
					verteidiger = spielbericht.AuswaertsAufstellung.FirstOrDefault(x => x.AufgestelltePosition == firstPhase.Angriff);
					angreifer = spielbericht.HeimAufstellung.FirstOrDefault(x => x.AufgestelltePosition == firstPhase.Abwehr);
				}
				spielzugResult.KartenEvent = new KartenEvent(verteidiger,angreifer, firstPhase.Karte);
				
			}

			// set Phasen
			var analyzer = new PhasenAnalyzer();
			List<SpielberichtFussballspielerWrapper> angriff;
			List<SpielberichtFussballspielerWrapper> abwehr;
			// The side that owns the move attacks: for a home move the home line-up is angriff and
			// the away line-up is abwehr, and this is reversed for any other Spielzug value.
			if (spielzugEvent.Spielzug == Spielzug.HeimSpielzug)
			{
				angriff = spielbericht.HeimAufstellung;
				abwehr = spielbericht.AuswaertsAufstellung;
			}
			else
			{
				angriff = spielbericht.AuswaertsAufstellung;
				abwehr = spielbericht.HeimAufstellung;

			}
			var phaseResults = analyzer.Analyze(spielzugEvent, angriff, abwehr);
	
			// Analyze may return fewer than three results, and any missing phases stay null; for
			// example, two results fill Phase1 and Phase2 and leave Phase3 and Torschuetze null.
			if (phaseResults.Count > 0)
			{
				spielzugResult.Phase1 = phaseResults[0];
			}
			if (phaseResults.Count > 1)
			{
				spielzugResult.Phase2 = phaseResults[1];
			}
			if (phaseResults.Count > 2)
			{
				spielzugResult.Phase3 = phaseResults[2];
				// A scorer is set only when a third phase exists and succeeded, and that phase's
				// attacker is taken as the scorer.
				if (spielzugResult.Phase3.IsSuccessful)
				{
					spielzugResult.Torschuetze = spielzugResult.Phase3.Angreifer;
				}
			}
			spielzugResult.Heimteam = spielbericht.HeimAufstellung;
			spielzugResult.AuswaertsTeam= spielbericht.AuswaertsAufstellung;

			spielzugResult.Spielzug = spielzugEvent.Spielzug;

			SetTore(spielzugEvent, spielbericht, spielzugResult);
			
			callback(spielzugResult);
	
		}

		/// <summary>
		/// Counts the goals of one side up to and including minute. The loop stops at the first
		/// event later than minute, so it expects Events ordered by ascending minute; in an
		/// unordered list, goals after that event are not counted.
		/// </summary>
		public int GetToreForMinute(Spielzug seite,int minute, Spielbericht spielbericht)
		{
			int result = 0;
			foreach (SpielzugEvent ev in spielbericht.Events)
			{
				if (ev.Spielminute > minute)
				{
					break;
				}
				if (ev.SpielzugEventType == SpielzugEventType.Tor && ev.Spielzug == seite)
				{
					result++;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the player who got the first card in phase order, or null when no phase carries
		/// a card or the move belongs to neither side. Attacker cards are looked up by the Angriff
		/// position in the attacking matchplan, and defender cards by the Abwehr position in the
		/// defending one. A position missing from the line-up dictionary makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		public SpielberichtFussballspieler GetFouler(Spielbericht spielbericht, SpielzugEvent spielzugEvent)
		{
			Dictionary<Fussballspielerposition, Guid> angreiferAufstellung;
			List<SpielberichtFussballspieler> angreiferTeam;
			Dictionary<Fussballspielerposition, Guid> abwehrAufstellung;
			List<SpielberichtFussballspieler> abwehrTeam;
			if (spielzugEvent.Spielzug == Spielzug.HeimSpielzug)
			{
				angreiferAufstellung = spielbericht.HeimMatchplan.Aufstellung;
				angreiferTeam = spielbericht.HeimTeam;
				abwehrAufstellung = spielbericht.AuswaertsMatchplan.Aufstellung;
				abwehrTeam = spielbericht.AuswaertsTeam;
				
			}
			else if (spielzugEvent.Spielzug == Spielzug.AuswaertsSpielzug)
			{
				angreiferAufstellung = spielbericht.AuswaertsMatchplan.Aufstellung;
				angreiferTeam = spielbericht.AuswaertsTeam;
				abwehrAufstellung = spielbericht.HeimMatchplan.Aufstellung;
				abwehrTeam = spielbericht.HeimTeam;

			}
			else
			{
				return null;
			}

			foreach (SpielzugPhaseResult phaseRes in spielzugEvent.Phases)
			{
				if (phaseRes.Karte == KartenTyp.KeineKarte)
				{
					continue;
				}
				if (phaseRes.Karte == KartenTyp.AngreiferGelbeKarte)
				{
					return GetFussballSpielerForId(angreiferTeam, angreiferAufstellung[phaseRes.Angriff]);
				}
				if (phaseRes.Karte == KartenTyp.AngreiferRoteKarte)
				{
					return GetFussballSpielerForId(angreiferTeam, angreiferAufstellung[phaseRes.Angriff]);
				}
				if (phaseRes.Karte == KartenTyp.VerteidigerRoteKarte)	
				{
					return GetFussballSpielerForId(abwehrTeam, abwehrAufstellung[phaseRes.Abwehr]);
				}
				if (phaseRes.Karte == KartenTyp.VerteidigerGelbeKarte)	
				{
					return GetFussballSpielerForId(abwehrTeam, abwehrAufstellung[phaseRes.Abwehr]);
				}	
			}
			return null;
		}

		/// <summary>
		/// Uses the attacker position of the third phase. A move with fewer than three phases, a
		/// move of type KeinTor, or an id not found in the team all give null.
		/// </summary>
		public SpielberichtFussballspieler GetTorschuetze(Spielbericht spielbericht, SpielzugEvent spielzugEvent)
		{
            if (spielzugEvent.Phases.Count < 3 || spielzugEvent.SpielzugEventType == SpielzugEventType.KeinTor)
            {
                return null;
            }
			var phase = spielzugEvent.Phases[2];
			var position = phase.Angriff;

			Dictionary<Fussballspielerposition, Guid> aufstellung = null;
			List<SpielberichtFussballspieler> team = null;
			
			if (spielzugEvent.Spielzug == Spielzug.HeimSpielzug)
			{
				team = spielbericht.HeimTeam;
				aufstellung = spielbericht.HeimMatchplan.Aufstellung;
	
			}
			else if (spielzugEvent.Spielzug == Spielzug.AuswaertsSpielzug)
			{
				team = spielbericht.AuswaertsTeam;
				aufstellung = spielbericht.AuswaertsMatchplan.Aufstellung;
			}

			return GetFussballSpielerForId(team, aufstellung[position]);
		}

		/// <summary>
		/// Scans all events without assuming their order and counts every goal not marked as an
		/// away move for home. Example: home goals at minutes 10 and 40 and an away goal at 30,
		/// with the move at 30, give 1 for Heim and 1 for Auswaerts; any other team value gives 0.
		/// </summary>
		public int GetCurrentToreForTeam(SpielzugEvent spielzugEvent,Spielbericht spielbericht, Fussballteam team)
		{
			int heimTore = 0;
			int gastTore = 0;
			foreach (SpielzugEvent ev in spielbericht.Events)
			{
				if (ev.Spielminute <= spielzugEvent.Spielminute && ev.SpielzugEventType == SpielzugEventType.Tor)
				{
					if (ev.Spielzug == Spielzug.AuswaertsSpielzug)
					{
						gastTore++;
					}
					else
					{
						heimTore++;
					}
				}
			}
			switch (team)
			{
				case Fussballteam.Heim:
					return heimTore;
				case Fussballteam.Auswaerts:
					return gastTore;
				default:
					return 0;
			}
		}

		public string GetSpielzugTeamName(Spielzug zug, Spielbericht spielbericht)
		{
			string name = string.Empty;
			switch (zug)
			{
				case Spielzug.HeimSpielzug:
					name = spielbericht.HeimTeamName;
					break;
				case Spielzug.AuswaertsSpielzug:
					name = spielbericht.AuswaertsTeamName;
					break;
			}
			// Falls back to the localized default club name when the stored name is null or empty,
			// or when zug is neither home nor away.
			if (string.IsNullOrEmpty(name))
			{
				name = IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_");
			}
			return name;
		}

		SpielberichtFussballspieler GetFussballSpielerForId(List<SpielberichtFussballspieler> team, Guid id)
		{
			foreach (var fs in team)
			{
				if (fs.Id == id)
				{
					return fs;
				}
			}
			return null;
		}

		/// <summary>
		/// Uses the same counting as GetCurrentToreForTeam, but reads the events from the wrapped
		/// report's entity and writes both totals into the result.
		/// </summary>
		private void SetTore(SpielzugEvent spielzugEvent, SpielberichtWrapper spielbericht, SpielzugResult result)
		{
			int heim = 0;
			int gast = 0;
			foreach (SpielzugEvent ev in spielbericht.Entity.Events)
			{
				if (ev.Spielminute <= spielzugEvent.Spielminute)
				{
					if (ev.SpielzugEventType == SpielzugEventType.Tor)
					{
						if (ev.Spielzug == Spielzug.AuswaertsSpielzug)
						{
							gast++;
						}
						else
						{
							heim++;
						}
					}
				}
			}
			result.HeimTore = heim;
			result.AuswaertsTore = gast;
		}
	}
}
