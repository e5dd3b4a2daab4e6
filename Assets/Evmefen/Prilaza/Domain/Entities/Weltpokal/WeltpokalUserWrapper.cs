/*
 * Wraps a WeltpokalUser together with its current Stufe wrapper and the configuration. From these
 * it derives display values: total points and games played from the history, the playable game
 * limit, the cost of the next extra game, which goals and lootboxes are reached, and how the
 * season would end. IsZusatzspielKaufMoeglich relies on the order of checks in
 * GetZusatzSpielStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evmefen.Prilaza.Application.Weltpokal;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;
using LootboxStates = Evmefen.Prilaza.Presentation.Features.Weltpokal.LootboxStates;

namespace Evmefen.Prilaza.Domain.Entities.Weltpokal
{
	public class WeltpokalUserWrapper : EntityWrapper<WeltpokalUser>
	{
		private readonly WeltpokalKonfiguration konfiguration;

		public WeltpokalUserWrapper(WeltpokalUser user, WeltpokalStufeWrapper stufeWrapper, WeltpokalKonfiguration konfiguration)
		{
			this.Entity = user;
			this.StufeWrapper = stufeWrapper;
			this.konfiguration = konfiguration;
		}

		public WeltpokalStufeWrapper StufeWrapper{ private set; get; }

		public Boolean AnimationBarPlayableAfterGameStart{ set; get; }

		public Boolean AnimationLootboxPlayableAfterGameStart{ set; get; }

		private WeltpokalStufe Stufe
		{
			get
			{
				return this.StufeWrapper.Entity;
			}
		}

		public Int32 CompleteAmountOfPunkte
		{
			get
			{
				return this.Entity.WeltpokalHistory.GetCompleteAmountOfPunkte();
			}
		}

		public Int32 PlayedGames
		{
			get
			{
				return this.Entity.WeltpokalHistory.Entries.Count;
			}
		}

		/// <summary>
		/// Anzahl der Spiele der Stufe mit den gekauften Zusatzspielen
		/// </summary>
		public Int32 AnzahlMaxPlayableGames
		{
			get
			{
				// E.g. 10 games in the Stufe plus 2 bought extra games allow 12.
				return this.Stufe.AnzahlMaxSpiele + this.Entity.AnzahlGekaufteZusatzSpiele;
			}
		}

		public Boolean MaxZusatzSpieleGekauft
		{
			get
			{
				return this.Entity.MaxZusatzSpieleGekauft(this.Stufe);
			}
		}

		/// <summary>
		/// Kosten des nächsten Zusatzspiels (0, wenn alle gekauft sind)
		/// </summary>
		public Int32 NextZusatzSpielKosten
		{
			get
			{
				Resource kosten = this.GetNextZusatzSpielKosten();
				return kosten == null ? 0 : kosten.Value;
			}
		}

		public ResourceType NextZusatzSpielResource
		{
			get
			{
				Resource kosten = this.GetNextZusatzSpielKosten();
				// Without a further extra game, the resource is reported as Free.
				return kosten == null ? ResourceType.Free : kosten.Type;
			}
		}

		public Int32 GetCurrentStufeToDisplay()
		{
			return this.Entity.WeltpokalStufeId;
		}

		public List<WeltpokalHistoryEntry> GetHistoryEntries()
		{
			return this.Entity.WeltpokalHistory.Entries;
		}

		public Int32 GetErgebnisAnzal(WeltpokalErgebnis ergebnis)
		{
			return this.Entity.WeltpokalHistory.Entries.Count(x => x.GetErgebnis() == ergebnis);
		}

		public Int32 GetLastMatchPoints()
		{
			WeltpokalHistoryEntry lastEntry = this.Entity.WeltpokalHistory.Entries.LastOrDefault();
			// An empty history gives 0 points.
			return lastEntry == null ? 0 : lastEntry.GetPunkte();
		}

		public WeltpokalZiel GetZiel(Int32 zielIndex)
		{
			return this.Stufe.WeltpokalZiele.GetZielByIndex(zielIndex);
		}

		/// <summary>
		/// Gibt die Indizes der Ziele zurück, die mit dem letzten Spiel erreicht wurden
		/// </summary>
		public List<Int32> GetReachedLootboxesAfterMatch()
		{
			Int32 punkte = this.CompleteAmountOfPunkte;
			// Points before the last match, e.g. a total of 50 after a 3-point match gives 47.
			Int32 punkteVorher = punkte - this.GetLastMatchPoints();
			List<WeltpokalZiel> ziele = this.Stufe.WeltpokalZiele.Ziele;

			// A goal counts when its threshold lies above the earlier points and at or below the
			// current ones. With 47 and 50, goals at 48 or 50 are new, but a goal at 47 is not.
			return Enumerable.Range(0, ziele.Count).Where(i => ziele[i].AnzahlPunkte <= punkte && ziele[i].AnzahlPunkte > punkteVorher).ToList();
		}

		public LootboxStates ClaimableLootbox(Int32 zielIndex)
		{
			// A goal still waiting to be claimed takes precedence over the points check.
			if (this.Entity.ClaimableWeltpokalBelohnungen.Contains(zielIndex))
			{
				return LootboxStates.Lootable;
			}

			WeltpokalZiel ziel = this.GetZiel(zielIndex);
			// Otherwise a goal whose points are reached counts as already looted; a missing goal
			// or too few points gives NotReached.
			return ziel != null && ziel.AnzahlPunkte <= this.CompleteAmountOfPunkte ? LootboxStates.Looted : LootboxStates.NotReached;
		}

		/// <summary>
		/// Anzahl der erreichten Belohnungen, die noch abgeholt werden können
		/// </summary>
		public Int32 BelohnungenAbholbereit()
		{
			return this.Entity.ClaimableWeltpokalBelohnungen.Count;
		}

		public Int32 BelohnungenErreicht()
		{
			return this.Stufe.WeltpokalZiele.FindUnlockableZieleBy(this.CompleteAmountOfPunkte).Count;
		}

		public WeltpokalSaisonAbschliessenStatus GetSaisonAbschliessenStatus()
		{
			// Open matches are checked before claimable rewards, so they decide the status when
			// both apply.
			if (this.Entity.HasOpenMatches(this.konfiguration))
			{
				return WeltpokalSaisonAbschliessenStatus.HasOpenMatches;
			}

			if (this.Entity.ClaimableWeltpokalBelohnungen.Count > 0)
			{
				return WeltpokalSaisonAbschliessenStatus.HasClaimableBelohnungen;
			}

			return WeltpokalSaisonAbschliessenStatus.Ok;
		}

		/// <summary>
		/// Wie die Saison mit den erreichten Zielen endet (so wie WeltpokalUser.SaisonAbschliessen die neue Stufe wählt)
		/// </summary>
		public WeltpokalBeendetTyp GetSeasionBeendetType()
		{
			// Gathers the effects of every goal that the current points unlock.
			List<WeltpokalEffekt> effekte = this.Stufe.WeltpokalZiele.FindUnlockableZieleBy(this.CompleteAmountOfPunkte).SelectMany(x => x.Effekte).ToList();

			// Aufstieg or Meister on any reached goal takes precedence over Klassenerhalt; with
			// neither, the season ends in Abstieg.
			if (effekte.Any(x => x.Type == WeltpokelEffektTyp.Aufstieg || x.Type == WeltpokelEffektTyp.Meister))
			{
				return WeltpokalBeendetTyp.Aufstieg;
			}

			if (effekte.Any(x => x.Type == WeltpokelEffektTyp.Klassenerhalt))
			{
				return WeltpokalBeendetTyp.Klassenerhalt;
			}

			return WeltpokalBeendetTyp.Abstieg;
		}

		public ZusatzSpielStatus GetZusatzSpielStatus()
		{
			// Checked first, so fully bought extra games are reported even while matches are still
			// open.
			if (this.MaxZusatzSpieleGekauft)
			{
				return ZusatzSpielStatus.AlleZusatzspielGekauft;
			}

			if (this.Entity.HasOpenMatches(this.konfiguration))
			{
				return ZusatzSpielStatus.NochNichtAlleSpieleGespielt;
			}

			if (this.BelohnungenErreicht() >= this.Stufe.WeltpokalZiele.Ziele.Count)
			{
				return ZusatzSpielStatus.BereitsAlleZieleErreicht;
			}

			return ZusatzSpielStatus.Moeglich;
		}

		public Boolean IsZusatzspielKaufMoeglich()
		{
			return this.GetZusatzSpielStatus() == ZusatzSpielStatus.Moeglich;
		}

		private Resource GetNextZusatzSpielKosten()
		{
			List<WeltpokalZusatzspiel> zusatzspiele = this.Stufe.WeltpokalZusatzspiele.Zusatzspiele;
			// Games beyond the Stufe's regular count index the next extra game. E.g. 12 entries
			// with 10 regular games pick entry 2, the third; fewer games clamp the index to 0.
			Int32 index = Math.Max(0, this.Entity.WeltpokalHistory.Entries.Count - this.Stufe.AnzahlMaxSpiele);

			// No configured list, or an index past its end, yields null, which means no further
			// extra game.
			return zusatzspiele == null || index >= zusatzspiele.Count ? null : zusatzspiele[index].Kosten;
		}
	}
}
