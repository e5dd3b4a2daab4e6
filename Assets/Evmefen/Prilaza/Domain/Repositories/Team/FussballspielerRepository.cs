/*
 * Keeps the club's football players in a static in-memory list and answers lookups, sorted
 * selections and upgrade checks from that list. Strength and skill upgrades queue a server command
 * on the command pipeline and then change the cached entities straight away. Other changes are
 * made directly to the entities. After a change, the code publishes an UpdateFussballspieler
 * payload so views receive a fresh candidate. A candidate wraps a player together with any
 * training that is running for them, taken from the training repository. Loading through Refresh
 * or SetCache normalizes every birthday and arms one shared countdown; when it fires, players
 * whose birthday has passed are aged and a birthday notification is published.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Shared.Extensions;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Prilaza.Presentation.Features.Fusssballspieler;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Spieleralterung;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Framework.Platform;
using UnityEngine;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
	public class FussballspielerRepository : IFussballspielerRepository
	{
		/// <summary>
		/// Static, so every instance of the repository reads and mutates the same list; entities
		/// handed out by Get and GetAll are these shared objects, not copies made here.
		/// </summary>
		private static readonly Cache<List<Fussballspieler>> Cache = new Cache<List<Fussballspieler>> ();
		/// <summary>
		/// Resolved once when the type is initialized and shared by all instances;
		/// StartBirthdayTimer cancels it before each start, so at most one birthday callback is
		/// pending through this field.
		/// </summary>
		private static readonly ICountdownCallback BirthdayCountdown = IoC.Get<ICountdownCallback> ();

		/// <summary>
		/// Resolved from the container on every access rather than stored.
		/// </summary>
		private ICommandPipeline CommandPipeline {
			get {
				return IoC.Get<ICommandPipeline> ();
			}
		}

		/// <summary>
		/// Non-blocking reload with a no-op callback; the overload taking a callback reloads in
		/// blocking mode instead.
		/// </summary>
		public void Refresh() {
			System.Action callback = () => {
			};
			Refresh (callback, false);
		}

		public void Refresh(System.Action callback) {
			Refresh (callback, true);
		}

		/// <summary>
		/// Linear search over the cache; returns null when no cached player has this id.
		/// </summary>
		public Fussballspieler Get(Guid id) {
			return Cache.Data.FirstOrDefault (x => x.Id == id);
		}

		/// <summary>
		/// Keeps the first player seen on ties, because only a strictly greater Spielerstaerke
		/// replaces the current pick; an empty cache yields null.
		/// </summary>
		public Fussballspieler GetStaerkste() {
			Fussballspieler staerkste = null;
			foreach (Fussballspieler fussballspieler in Cache.Data) {
				if (staerkste == null) {
					staerkste = fussballspieler;
				} else {
					if (fussballspieler.Spielerstaerke > staerkste.Spielerstaerke) {
						staerkste = fussballspieler;
					}
				}
			}
			return staerkste;
		}

		/// <summary>
		/// Buckets the players by team part, taking the part from their position via
		/// GetMannschaftsteil.
		/// </summary>
		public Dictionary<Mannschaftsteil, List<FussballspielerCandidate>> GetForSelection() {
			Dictionary<Guid,Trainingsablauf> allTrainingDict = IoC.Get<ITrainingsRepository> ().GetAllFussballspielerTrainingsablaufMapping ();

			var result = new Dictionary<Mannschaftsteil, List<FussballspielerCandidate>>();
			// Pre-creates a list for every Mannschaftsteil value, so callers get an empty list
			// rather than a missing key for parts with no players.
			foreach (Mannschaftsteil item in Enum.GetValues (typeof(Mannschaftsteil))) {
				result.Add (item, new List<FussballspielerCandidate> ());
			}

			// Sort key: position rank from GetSortOrderByPosition, then higher strength, then
			// higher talent, then surname ascending. For example, two ZM players with strengths 7
			// and 5 come out 7 first; at equal strength the higher talent wins.
			var orderedChars = Cache.Data
				.OrderBy (x => GetSortOrderByPosition (x.Position))
				.ThenByDescending (x => x.Spielerstaerke)
				.ThenByDescending (x => x.Talent)
				.ThenBy (x => x.Nachname).ToList();

			for (int i = 0; i < orderedChars.Count; i++) {
				FussballspielerCandidateBuilder builder = new FussballspielerCandidateBuilder ();
				builder.Fussballspieler = orderedChars [i];
				// Stays null unless the training mapping has an entry for this player.
				builder.CurrentRunningTraining = null;
				if (allTrainingDict.ContainsKey (orderedChars [i].Id)) {
					builder.CurrentRunningTraining = allTrainingDict [orderedChars [i].Id];
				}
				result [orderedChars[i].Position.GetMannschaftsteil()].Add (FussballspielerCandidate.CreateInstance(builder));
			}

			return result;
		}

		public IList<Fussballspieler> GetAll() {
			return Cache.Data;
		}

		/// <summary>
		/// Birthdays are normalized before the timer starts, so the countdown is computed from the
		/// normalized times.
		/// </summary>
		public void SetCache(List<Fussballspieler> team) {
			Cache.Data = team;
			NormalizeFussballspielerBirthdayTimers ();
			StartBirthdayTimer ();
		}

		/// <summary>
		/// Keeps only players who have no entry in the training mapping; the result is a new list,
		/// while the entities in it are the cached ones.
		/// </summary>
		public IList<Fussballspieler> GetAllNotInTraining() {
			Dictionary<Guid,Trainingsablauf> allTrainingDict = IoC.Get<ITrainingsRepository> ().GetAllFussballspielerTrainingsablaufMapping ();
			return Cache.Data.Where (x => !allTrainingDict.ContainsKey (x.Id)).ToList ();
		}

		/// <summary>
		/// Looks up the upgrade entry for the player's current talent and strength. A missing entry
		/// counts as not affordable. Otherwise the player can afford the upgrade when the Euro
		/// balance is at least Aufsteigskosten; equal funds pass.
		/// </summary>
		public bool HasEnoughCashForAufwertung(Fussballspieler fussballspieler) {
			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(fussballspieler.Talent, fussballspieler.Spielerstaerke);
			if (fussballspielerAufwertungEntry == null) {
				return false;
			}

			var cash = IoC.Get<IResourcesRepository> ().Get (ResourceType.Euro);
			if (cash < fussballspielerAufwertungEntry.Aufsteigskosten) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the cost from the same talent and strength lookup that HasEnoughCashForAufwertung
		/// uses.
		/// </summary>
		public int GetCostForAufwertung(Fussballspieler fussballspieler) {
			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(fussballspieler.Talent, fussballspieler.Spielerstaerke);
			return fussballspielerAufwertungEntry.Aufsteigskosten;
		}

		/// <summary>
		/// Returns null when the id is not cached, because Get then yields null and the entity
		/// overload returns null for it.
		/// </summary>
		public FussballspielerCandidate GetCandidate(Guid id) {
			return GetCandidate(Get(id));
		}

		public FussballspielerCandidate GetCandidate(Fussballspieler spieler)
		{
			if (spieler == null) {
				return null;
			}

			// Taken before the builder is filled; it is used later as the key into the training
			// mapping.
			Guid searchId = spieler.Id;

			FussballspielerCandidateBuilder fussballspielerCandidateBuilder = new FussballspielerCandidateBuilder ();
			fussballspielerCandidateBuilder.Fussballspieler = spieler;

			if (fussballspielerCandidateBuilder.Fussballspieler == null) {
				return null;
			}

			Dictionary<Guid,Trainingsablauf> allTrainingDict = IoC.Get<ITrainingsRepository> ().GetAllFussballspielerTrainingsablaufMapping ();
			if (allTrainingDict.ContainsKey (searchId)) {
				fussballspielerCandidateBuilder.CurrentRunningTraining = allTrainingDict [searchId];
			}
				
			return FussballspielerCandidate.CreateInstance (fussballspielerCandidateBuilder);
		}

		/// <summary>
		/// Builds each candidate through the id lookup, so every entry repeats a search of the
		/// cache and a fetch of the training mapping.
		/// </summary>
		public IList<FussballspielerCandidate> GetAllCandidates()
		{
			IList<FussballspielerCandidate> result = new List<FussballspielerCandidate>();

			foreach (Fussballspieler fussballspieler in Cache.Data) {
				result.Add (GetCandidate (fussballspieler.Id));
			}

			return result;
		}

		/// <summary>
		/// The result has one entry per id, in the same order; ids not in the cache produce null
		/// entries rather than being skipped.
		/// </summary>
		public IList<FussballspielerCandidate> GetCandidates(List<Guid> ids)
		{
			IList<FussballspielerCandidate> result = new List<FussballspielerCandidate>();

			foreach (Guid guid in ids) {
				result.Add (GetCandidate (guid));
			}

			return result;
		}

		public IList<FussballspielerCandidate> GetCandidates(List<Fussballspieler> fussballspieler)
		{
			IList<FussballspielerCandidate> result = new List<FussballspielerCandidate>();
			foreach (Fussballspieler spieler in fussballspieler) {
				result.Add (GetCandidate (spieler));
			}
			return result;
		}

		/// <summary>
		/// Fails when IsStaerkeMax fails, then repeats the same entry lookup and point comparison,
		/// so it returns true exactly when an upgrade entry exists and both experience and training
		/// points reach the required amounts. Cash is not checked here.
		/// </summary>
		public bool CanStaerkeAufwerten(Fussballspieler fussballspieler) {
			if (!IsStaerkeMax(fussballspieler)) {
				return false;
			}

			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(fussballspieler.Talent, fussballspieler.Spielerstaerke);
			if (fussballspielerAufwertungEntry == null) {
				return false;
			}

			if ((fussballspielerAufwertungEntry.BenoetigteErfahrungspunkte > fussballspieler.Erfahrungspunkte) || (fussballspielerAufwertungEntry.BenoetigteTrainingspunkte > fussballspieler.Trainingspunkte)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// True when an upgrade entry exists for the current talent and strength and the player has
		/// at least the required experience and training points. With 100 required of each, a
		/// player at 100/100 passes and one at 100/99 does not.
		/// </summary>
		public bool IsStaerkeMax(Fussballspieler fussballspieler) {
			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(fussballspieler.Talent, fussballspieler.Spielerstaerke);
			if (fussballspielerAufwertungEntry == null) {
				return false;
			}

			if ((fussballspielerAufwertungEntry.BenoetigteErfahrungspunkte > fussballspieler.Erfahrungspunkte) || (fussballspielerAufwertungEntry.BenoetigteTrainingspunkte > fussballspieler.Trainingspunkte)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Applies the upgrade locally right after queueing the command. The callback only raises
		/// an HTTP error event on failure and does not undo the local change. Returns the unchanged
		/// input candidate when the checks fail.
		/// </summary>
		public FussballspielerCandidate StaerkeAufwerten(FussballspielerCandidate fussballspielerCandidate) {
			Fussballspieler fussballspieler = fussballspielerCandidate.Entity;
			if (!CanStaerkeAufwerten (fussballspieler) || !HasEnoughCashForAufwertung (fussballspieler)) {
				Debug.LogError (String.Format ("Cannot aufwerten Fussballspieler {0} ", fussballspieler.Id));
				return fussballspielerCandidate;
			}

			System.Action<bool> callback = delegate(bool isSuccessful) {
				if (!isSuccessful) {
					IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
				}
			};
			CommandPipeline.Add (new FussballspielerAufsteigenCommand (fussballspieler.Id, callback));

			// must be cache reference
			Fussballspieler fussballspielerCacheReferenz = Cache.Data.First (x => x.Id == fussballspieler.Id);
			// Looked up before Spielerstaerke is incremented, so fame and cost come from the entry
			// for the level being left; moving it below the increment would read the next level's
			// entry.
			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(fussballspielerCacheReferenz.Talent, fussballspielerCacheReferenz.Spielerstaerke);

			fussballspielerCacheReferenz.Spielerstaerke += 1;
			// Experience and training points restart from zero for the new level, and freshness is
			// refilled to the maximum.
			fussballspielerCacheReferenz.Erfahrungspunkte = 0;
			fussballspielerCacheReferenz.Trainingspunkte = 0;
			fussballspielerCacheReferenz.AktuelleFrische = fussballspielerCacheReferenz.MaximaleFrische;
			IoC.Get<IClublevelRepository> ().AddFame (fussballspielerAufwertungEntry.ClubLevelPunkte);
			IoC.Get<IResourcesRepository>().Reduce (ResourceType.Euro, fussballspielerAufwertungEntry.Aufsteigskosten);

			FussballspielerCandidate candidate = GetCandidate (fussballspieler.Id);
			IoC.Get<IPublishSubscribe> ().Publish (new FussballspielerDetailsEventPayload (FussballspielerDetailsEvent.UpdateFussballspieler, candidate));

			// Reads the Euro balance after Reduce, so the tracked value is what remains after the
			// purchase.
			var cashSpentProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(ResourceType.Euro), "-"+fussballspielerAufwertungEntry.Aufsteigskosten, "PlayerUpgrade").Init();
			IoC.Get<IPublishSubscribe> ().Publish<ITrackingEvent> (new AmplitudeEvent (TrackingEvents.CashSpent, cashSpentProperties));

			var playerLevelUpgradedProperties = new SpielerUpgradedTrackingProperties (fussballspielerCacheReferenz).Init();
			IoC.Get<IPublishSubscribe> ().Publish<ITrackingEvent> (new AmplitudeEvent (TrackingEvents.PlayerLevelUpgraded, playerLevelUpgradedProperties));
				
			return candidate;
		}

		/// <summary>
		/// Ids that are not cached are ignored and nothing is published.
		/// </summary>
		public void ReduceFrische(Guid id, int frischekosten) {
			Fussballspieler fussballspieler = Cache.Data.FirstOrDefault (x => x.Id == id);
			if (fussballspieler == null) {
				return;
			}

			fussballspieler.AktuelleFrische -= frischekosten;

			RefreshCandidate (id);
		}

		/// <summary>
		/// Checks run in order. A value of Faehigkeit at or below zero marks an empty slot. The
		/// skill must exist in the data package and the slot must not be at max level. The slot
		/// must hold at least the UpgradePunkte of its current level entry. When asked, the Euro
		/// balance must also cover UpgradeKosten.
		/// </summary>
		public bool CanFaehigkeitAufwerten(FaehigkeitsSlot faehigkeitSlot, bool checkIfEnoughResources)
		{
			if (faehigkeitSlot.Faehigkeit <= 0) {
				return false;
			}

			Spielerfaehigkeit spielerfaehigkeit = IoC.Get<IDataPackageRepository>().GetSpielerFaehigkeit(faehigkeitSlot.Faehigkeit);
			if (spielerfaehigkeit == null) {
				return false;
			}

			if (IsFaehigkeitSlotMaxLevel(faehigkeitSlot)) {
				return false;
			}

			// The entry for the current level holds the points and cost needed to advance from it.
			FaehigkeitsLevel faehigkeitsLevel = spielerfaehigkeit.EffektstaerkeProFaehigkeitslevel [faehigkeitSlot.Faehigkeitslevel];
			if (faehigkeitSlot.Faehigkeitspunkte < faehigkeitsLevel.UpgradePunkte) {
				return false;
			}

			if (checkIfEnoughResources) {
				var cash = IoC.Get<IResourcesRepository> ().Get (ResourceType.Euro);
				if (cash < faehigkeitsLevel.UpgradeKosten) {
					return false;
				}
			}
				
			return true;
		}

		/// <summary>
		/// A slot is at max level when the skill has no entry for the next level. For example, a
		/// skill with entries 1 to 3 and a slot at level 3 is at max. Empty slots and unknown
		/// skills report false.
		/// </summary>
		public bool IsFaehigkeitSlotMaxLevel(FaehigkeitsSlot faehigkeitSlot) {
			if (faehigkeitSlot.Faehigkeit <= 0) {
				return false;
			}

			Spielerfaehigkeit spielerfaehigkeit = IoC.Get<IDataPackageRepository>().GetSpielerFaehigkeit(faehigkeitSlot.Faehigkeit);
			if (spielerfaehigkeit == null) {
				return false;
			}

			return !spielerfaehigkeit.EffektstaerkeProFaehigkeitslevel.ContainsKey (faehigkeitSlot.Faehigkeitslevel + 1);
		}

		/// <summary>
		/// Passes true so cash is checked as well; the server command is queued before the cached
		/// slot is changed locally.
		/// </summary>
		public void FaehigkeitAufwerten(Fussballspieler fussballspieler, FaehigkeitsslotWrapper faehigkeitWrapper)
		{
			if (!CanFaehigkeitAufwerten (faehigkeitWrapper.Entity, true)) {
				Debug.LogError (String.Format ("The Feaehigkeit {0} of Fussballspieler {1} can not be aufgewertet", faehigkeitWrapper.Faehigkeit.Name, fussballspieler.Id));
				return;
			}

			var faehigkeitAufwertenRequest = new FaehigkeitAufwertenRequest {
				FussballspielerId = fussballspieler.Id,
				FaehigkeitId = faehigkeitWrapper.Faehigkeit.Id
			};
			System.Action<bool> callback = delegate(bool isSuccessful) {
				if (!isSuccessful) {
					IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
				}
			};
			CommandPipeline.Add (new FussballspielerFaehigkeitAufwertenCommand (faehigkeitAufwertenRequest, callback));

			// must be cache reference
			Fussballspieler fussballspielerCacheReferenz = Cache.Data.First (x => x.Id == fussballspieler.Id);
			// Finds the slot on the cached entity by skill id; the parameter only supplies the id.
			FaehigkeitsSlot fussballspielerFaehigkeitsSlot = fussballspielerCacheReferenz.FaehigkeitsSlots.First (x => x.Faehigkeit == faehigkeitWrapper.Faehigkeit.Id);
			Spielerfaehigkeit spielerfaehigkeit = IoC.Get<IDataPackageRepository> ().GetSpielerFaehigkeit (fussballspielerFaehigkeitsSlot.Faehigkeit);
			// Read before the level is incremented, so the reward, points and cost all belong to
			// the level being left.
			FaehigkeitsLevel spielerfaehigkeitLevel = spielerfaehigkeit.EffektstaerkeProFaehigkeitslevel [fussballspielerFaehigkeitsSlot.Faehigkeitslevel];

			IoC.Get<IClublevelRepository>().AddFame(spielerfaehigkeitLevel.BelohungClublevelPunkte);

			fussballspielerFaehigkeitsSlot.Faehigkeitslevel += 1;
			// Spends only the required points and keeps the rest. For example, 150 points at a
			// level needing 120 leave the slot at the next level with 30.
			fussballspielerFaehigkeitsSlot.Faehigkeitspunkte = fussballspielerFaehigkeitsSlot.Faehigkeitspunkte - spielerfaehigkeitLevel.UpgradePunkte;
			IoC.Get<IResourcesRepository>().Reduce(ResourceType.Euro, spielerfaehigkeitLevel.UpgradeKosten);

			var cashSpentProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(ResourceType.Euro), "-"+spielerfaehigkeitLevel.UpgradeKosten, "PlayerUpgradeFaehigkeit").Init();
			IoC.Get<IPublishSubscribe> ().Publish<ITrackingEvent> (new AmplitudeEvent (TrackingEvents.CashSpent, cashSpentProperties));

			RefreshCandidate (fussballspielerCacheReferenz.Id);

			// Sent after the increment, so the tracked level is the new one.
			IoC.Get<IPublishSubscribe> ().Publish<ITrackingEvent> (new AmplitudeEvent (TrackingEvents.PlayerSkillUpgraded, new FaehigkeitUpgradedTrackingProperties (fussballspielerCacheReferenz, spielerfaehigkeit, fussballspielerFaehigkeitsSlot.Faehigkeitslevel).Init()));
		}

		/// <summary>
		/// Appearances are counted only for the home lineup, and Guid.Empty positions are skipped.
		/// Goals, assists and cards are applied to any cached player who appears in the statistics
		/// dictionary.
		/// </summary>
		public void AddStatistics(Spielbericht spielbericht) {
			Dictionary<Guid, SpielberichtFussballspielerStatistik> statistics = spielbericht.Statistic;
			foreach (Guid fussballspielerId in spielbericht.HeimMatchplan.Aufstellung.Values.Where(x => x != Guid.Empty)) {
				Fussballspieler fussballspieler = Get (fussballspielerId);
				if (fussballspieler != null) {
					fussballspieler.Einsaetze += 1;
				}
			}

			// The dictionary lookup avoids a linear search of the cache for each statistics entry.
			Dictionary<Guid, Fussballspieler> spielerDict = Cache.Data.ToDictionary (x => x.Id, x => x);
			foreach (Guid fussballspielerId in statistics.Keys.Where(x => x != Guid.Empty)) {
				Fussballspieler fussballspieler = null;
				if (spielerDict.ContainsKey (fussballspielerId)) {
					fussballspieler = spielerDict [fussballspielerId];
				}
				if (fussballspieler != null) {
					fussballspieler.Tore += statistics[fussballspielerId].Tore;
					fussballspieler.Torvorlagen += statistics[fussballspielerId].Torvorlagen;
					// Each card flag adds one per match report when set.
					fussballspieler.GelbeKarten += statistics[fussballspielerId].GelbeKarte ? 1 : 0;
					fussballspieler.GelbRoteKarten += statistics[fussballspielerId].GelbRoteKarte ? 1 : 0;
					fussballspieler.RoteKarten += statistics[fussballspielerId].RoteKarte ? 1 : 0;
				}
			}
		}

		/// <summary>
		/// Mutates the passed entity directly, and the cap comes from the entry for its current
		/// talent and strength. When no entry exists, nothing changes and nothing is published.
		/// </summary>
		public void RaiseTp(Fussballspieler spieler, int tp) {
			// must be cache reference
			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(spieler.Talent, spieler.Spielerstaerke);
			if (fussballspielerAufwertungEntry == null) {
				return;
			}

			spieler.Trainingspunkte += tp;

			// Caps at the requirement. For example, 95 points plus 10 with 100 required ends at
			// 100.
			if (spieler.Trainingspunkte > fussballspielerAufwertungEntry.BenoetigteTrainingspunkte) {
				spieler.Trainingspunkte = fussballspielerAufwertungEntry.BenoetigteTrainingspunkte;
			}

			RefreshCandidate (spieler.Id);
		}

		/// <summary>
		/// Clamped so AktuelleFrische never exceeds MaximaleFrische through this method.
		/// </summary>
		public void RaiseFrische(Fussballspieler spieler, int frische) {
			spieler.AktuelleFrische += frische;
			if (spieler.AktuelleFrische > spieler.MaximaleFrische) {
				spieler.AktuelleFrische = spieler.MaximaleFrische;
			}
			RefreshCandidate (spieler.Id);
		}

		/// <summary>
		/// Raises only the maximum; current freshness keeps its value.
		/// </summary>
		public void RaiseMaxFrische(Fussballspieler spieler, int maxFrische) {
			spieler.MaximaleFrische += maxFrische;

			RefreshCandidate (spieler.Id);
		}

		/// <summary>
		/// Only unlocked slots are searched, meaning those whose FreischaltungSpielerstaerke is at
		/// or below the player's strength, ordered by that threshold.
		/// </summary>
		public void RaiseFaehigkeitspunkte(Fussballspieler spieler, Int64 faehigkeitsId, int punkte) {
			Spielerfaehigkeit faehigkeit = IoC.Get<IDataPackageRepository> ().GetSpielerFaehigkeit (faehigkeitsId);
			if (faehigkeit == null) {
				return;
			}

			List<FaehigkeitsSlot> faehigkeitsSlots = GetFreigeschalteteSlots (spieler);

			FaehigkeitsSlot fussballspielerFaehigkeitsSlot = faehigkeitsSlots.FirstOrDefault (x => x.Faehigkeit == faehigkeitsId);
			FaehigkeitsSlot unfreigeschalteterSlot = faehigkeitsSlots.FirstOrDefault (x => x.Faehigkeit <= 0);

			// When the player already has the skill in an unlocked slot, the points are added to
			// it. Otherwise the first empty unlocked slot, meaning the one with the lowest unlock
			// strength, receives the skill at level 1. With neither, the points are dropped but an
			// update is still published.
			if (fussballspielerFaehigkeitsSlot != null) {
				fussballspielerFaehigkeitsSlot.Faehigkeitspunkte += punkte;
			} else if (unfreigeschalteterSlot != null) {
				unfreigeschalteterSlot.Faehigkeit = faehigkeitsId;
				unfreigeschalteterSlot.Faehigkeitslevel = 1;
				unfreigeschalteterSlot.Faehigkeitspunkte = punkte;
			}
				
			RefreshCandidate (spieler.Id);
		}

		/// <summary>
		/// Stops at the first player who passes the point checks; cash is not considered.
		/// </summary>
		public bool HasAnyFussballSpielerAufwertbar() {
			IList<Fussballspieler> fussballspielers = GetAll ();
			for (int i = 0; i < fussballspielers.Count; i++) {
				Fussballspieler fussballspieler = fussballspielers [i];
				if (CanStaerkeAufwerten (fussballspieler)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Counts candidates whose AufwertungenPossibleWithoutResourcesAmount is above zero,
		/// building a candidate for every cached player to do so.
		/// </summary>
		public int GetAmountOfAufwertbarSpieler() {
			IList<FussballspielerCandidate> fussballspielers = GetAllCandidates ();
			return fussballspielers.Count (x => x.AufwertungenPossibleWithoutResourcesAmount > 0);
		}

		/// <summary>
		/// Ids of players whose HasGeburtstagAbgeholt is false, resolved to candidates in cache
		/// order.
		/// </summary>
		public IList<FussballspielerCandidate> GetNotClamiedBirthdays() {
			List<Guid> spielerWithoutBirthdayClaimed =  GetSpielerWithNotClaimedBirthday ();
			return GetCandidates (spielerWithoutBirthdayClaimed);
		}

		/// <summary>
		/// Queues the claim command. The server's new players get their avatars built before the
		/// cache, the families and the claimed flags are updated. A null list raises an HTTP error
		/// and answers the caller with an empty family list.
		/// </summary>
		public void ClaimBirthdays(List<Guid> spielerGuids, System.Action<IList<FamilyContainer>> callback) {
			Action<List<Fussballspieler>> churnCallback = delegate(List<Fussballspieler> nachwuchsFussballspieler) {
				SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine (SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler (nachwuchsFussballspieler, false, delegate {
					if (nachwuchsFussballspieler == null) {
						IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
						callback.Invoke (new List<FamilyContainer> ());
						return;
					} else if (nachwuchsFussballspieler.Any ()) {
						Cache.Data.AddRange (nachwuchsFussballspieler);
					}

					// Resolved after the new players were added, so both lookups find their
					// entries in the cache.
					IList<FussballspielerCandidate> sons = GetCandidates (spielerGuids);
					IList<FussballspielerCandidate> fathers = GetCandidates (nachwuchsFussballspieler);

					IList<FamilyContainer> churnFamilies = new List<FamilyContainer> ();

					// gather relations
					foreach (FussballspielerCandidate father in fathers) {
						// Pairs each new player with the first claimed player who has the same
						// surname; the property names on the container are filled as written.
						string sonsName = father.Entity.Nachname;

						churnFamilies.Add (new FamilyContainer () {
							Son = father,
							Father = sons.First (x => x.Entity.Nachname == sonsName)
						});
					}

					for (int i = 0; i < sons.Count; i++) {
						FussballspielerCandidate spieler = sons [i];
						// Set on the cached entities only; no server call is made here.
						spieler.Entity.HasGeburtstagAbgeholt = true;
						RefreshCandidate (spieler.Id);
					}

					callback.Invoke (churnFamilies);
				}));
			};

			CommandPipeline.Add (new GeburtstageAbholenCommand(spielerGuids, churnCallback));
		}

		/// <summary>
		/// Recomputes the countdown from the current cache, for use after the earliest birthday has
		/// been handled.
		/// </summary>
		public void RestartBirthdayTimer() {
			StartBirthdayTimer ();
		}

		/// <summary>
		/// Only queues the command; the cached players are not changed here.
		/// </summary>
		public void KarriereVerlaengern(List<Guid> spielerGuids) {
			System.Action<bool> callback = delegate(bool isSuccessful) {
				if (!isSuccessful) {
					IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
				}
			};
			CommandPipeline.Add (new KarriereVerlaengernCommand(spielerGuids, callback));
		}

		/// <summary>
		/// Claims the birthdays first. When the claim completes, each retiring player is tracked as
		/// lost, then removed, and each new youth player is tracked as gained.
		/// </summary>
		public void AcceptKarriereEndeBirthdays(List<Guid> spielerGuids, System.Action<IList<FamilyContainer>> nachwuchsCallback) {
			ClaimBirthdays (spielerGuids, (IList<FamilyContainer> nachwuchsFamilies) => {
				foreach (Guid spielerId in spielerGuids) {
					// Must run before RemoveSpielerFromCache below, because after removal the id
					// lookup finds no player and returns a null candidate.
					FussballspielerCandidate karriereEndeSpielerCandidate = IoC.Get<IFussballspielerRepository>().GetCandidate(spielerId);
					var playerLostProperties = new PlayerLostTrackingProperties(karriereEndeSpielerCandidate, PlayerLostType.Retired, null).Init();
					IoC.Get<IPublishSubscribe> ().Publish<ITrackingEvent> (new AmplitudeEvent (TrackingEvents.PlayerLost, playerLostProperties));
				}

				RemoveSpielerFromCache(spielerGuids);

				foreach (FamilyContainer family in nachwuchsFamilies) {
					var playerGainedProperties = new PlayerGainedTrackingProperties (family.Son, PlayerGainedType.Youth, null).Init ();
					IoC.Get<IPublishSubscribe> ().Publish<ITrackingEvent> (new AmplitudeEvent (TrackingEvents.PlayerGained, playerGainedProperties));
				}

				nachwuchsCallback.Invoke(nachwuchsFamilies);
			});
		}

		/// <summary>
		/// Wraps the single id in a list and uses the batch overload.
		/// </summary>
		public void RemoveSpielerFromCache(Guid spielerGuid) {
			List<Guid> spielerGuids = new List<Guid> ();
			spielerGuids.Add(spielerGuid);
			RemoveSpielerFromCache(spielerGuids);
		}

		/// <summary>
		/// Ids not in the cache are skipped. The removal event and the local karriere-ende store
		/// still receive the list, even when it is empty.
		/// </summary>
		public void RemoveSpielerFromCache(List<Guid> spielerGuids) {
			List<FussballspielerCandidate> removedSpielerCandidates = new List<FussballspielerCandidate> ();
			IFussballspielerDefaultAufstellungRepository defaultAufstellungRepository = IoC.Get<IFussballspielerDefaultAufstellungRepository> ();
			IFussballspielerWeltpokalAufstellungRepository weltpokalAufstellungRepository = IoC.Get<IFussballspielerWeltpokalAufstellungRepository> ();
			for (int i = 0; i < spielerGuids.Count; i++) {
				Guid spielerId = spielerGuids [i];
				Fussballspieler spieler = Cache.Data.FirstOrDefault (m => m.Id == spielerId);
				if (spieler == null) {
					continue;
				}
				// The candidate is built from the entity before it leaves the cache, and the
				// player is cleared from both the default and the Weltpokal lineups first.
				FussballspielerCandidate spielerCandidate = GetCandidate (spieler);
				removedSpielerCandidates.Add (spielerCandidate);

				defaultAufstellungRepository.RemovePlayerFromPositions (spielerCandidate);
				weltpokalAufstellungRepository.RemovePlayerFromPositions (spielerCandidate);

				Cache.Data.Remove (spieler);
			}

			IoC.Get<IKarriereEndeRepository> ().StoreKarriereEndePlayerLocally (removedSpielerCandidates);
			FussballspielerRemovedEventData eventData = new FussballspielerRemovedEventData (FussballspielerEvents.FussballspielerRemoved, removedSpielerCandidates);
			IoC.Get<IPublishSubscribe> ().Publish (eventData);
		}

		/// <summary>
		/// The fetched players are turned into candidates but never added to the cache.
		/// </summary>
		public void GetFussballspielerKarriereEnde(List<Guid> ids, Action<IList<FussballspielerCandidate>> callback) {			
			Action<List<Fussballspieler>> fussballspielerCallback = delegate(List<Fussballspieler> spieler) {
				GetFussballspielerKarriereEndeCallback(spieler, callback);
			};

			IoC.Get<ICommandPipeline> ().Add (new GetFussballspielerKarriereEndeCommand (ids, fussballspielerCallback));
		}

		/// <summary>
		/// The birthday is normalized on arrival, like the times loaded through SetCache. The
		/// player joins the cache only once an avatar texture exists, either right away or after
		/// the builder coroutine finishes.
		/// </summary>
		public void AddFussballspieler(Fussballspieler fussballspieler, Action<FussballspielerCandidate> addedAndAvatarBuilded) {
			fussballspieler.NextGeburtstag = IoC.Get<IBackendDeltaTimeRepository> ().Normalize (fussballspieler.NextGeburtstag);

			if (SingletonMonoBehaviour<FussballspielerBuilder>.Instance.HasFussballspielerAvatarTexture (fussballspieler)) {
				OnFussballspielerAvatareCreated (fussballspieler, addedAndAvatarBuilded);
				return;
			}

			SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine (SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler (new List<Fussballspieler> () {
				fussballspieler
			}, false, delegate {
				OnFussballspielerAvatareCreated(fussballspieler, addedAndAvatarBuilded);
			}));
		}

		/// <summary>
		/// Adds the player to the cache, publishes an update, and then hands a fresh candidate to
		/// the optional callback.
		/// </summary>
		private void OnFussballspielerAvatareCreated(Fussballspieler fussballspieler, Action<FussballspielerCandidate> addedAndAvatarBuilded) {
			Cache.Data.Add (fussballspieler);
			RefreshCandidate (fussballspieler.Id);
			if (addedAndAvatarBuilded != null) {
				addedAndAvatarBuilded.Invoke (GetCandidate (fussballspieler.Id));
			}
		}

		/// <summary>
		/// Marks this repository done on the busy notifier once the avatars are built, then answers
		/// with candidates made from the given entities.
		/// </summary>
		private void GetFussballspielerKarriereEndeCallback(List<Fussballspieler> spieler, Action<IList<FussballspielerCandidate>> callback) {
			SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine (SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler (spieler.ToArray (), false, delegate {
				IoC.Get<IBusyNotifier>().SetToDone(this);

				List<FussballspielerCandidate> candidates = new List<FussballspielerCandidate> ();
				for (int i = 0; i < spieler.Count; i++) {
					FussballspielerCandidate candidate = GetCandidate (spieler [i]);
					candidates.Add (candidate);
				}
				callback.Invoke(candidates);
			}));
		}

		/// <summary>
		/// The cache is invalidated before the command is queued. On success the result replaces
		/// the cache through SetCache, which restarts the birthday timer, and the caller's callback
		/// runs after that.
		/// </summary>
		private void Refresh(System.Action callback, bool isBlocking) {
			Cache.InvalidateCache ();
			CommandPipeline.Add (new GetFussballspielerCommand (delegate(List<Fussballspieler> result)
			{
				SetCache(result);
				callback();
			}, isBlocking));
		}

		/// <summary>
		/// Position rank for the selection sort; any position not listed also ranks 0 and sorts
		/// together with TW.
		/// </summary>
		private int GetSortOrderByPosition(Fussballspielerposition pos) {
			switch (pos) {
			case Fussballspielerposition.TW:
				return 0;
			case Fussballspielerposition.DM:
				return 1;
			case Fussballspielerposition.ZM:
				return 2;
			case Fussballspielerposition.OM:
				return 3;
			case Fussballspielerposition.MS:
				return 4;
			case Fussballspielerposition.HS:
				return 5;
			case Fussballspielerposition.LM:
				return 6;
			case Fussballspielerposition.SS:
				return 7;
			case Fussballspielerposition.LS:
				return 8;
			case Fussballspielerposition.RA:
				return 9;
			case Fussballspielerposition.RI:
				return 10;
			case Fussballspielerposition.RS:
				return 11;
			case Fussballspielerposition.LI:
				return 12;
			case Fussballspielerposition.LA:
				return 13;
			case Fussballspielerposition.RM:
				return 14;
			}
			return 0;
		}

		/// <summary>
		/// Builds a fresh candidate, which is null for an id that is not cached, and publishes it
		/// as an UpdateFussballspieler payload.
		/// </summary>
		private void RefreshCandidate(Guid id) {
			IoC.Get<IPublishSubscribe> ().Publish (new FussballspielerDetailsEventPayload (FussballspielerDetailsEvent.UpdateFussballspieler, GetCandidate(id)));
		}

		private List<FaehigkeitsSlot> GetFreigeschalteteSlots(Fussballspieler fussballspielerCacheReferenz) {
			return fussballspielerCacheReferenz.FaehigkeitsSlots.Where (x => x.FreischaltungSpielerstaerke <= fussballspielerCacheReferenz.Spielerstaerke).OrderBy (x => x.FreischaltungSpielerstaerke).ToList ();
		}

		/// <summary>
		/// Rewrites NextGeburtstag on each cached player through the backend delta-time repository.
		/// </summary>
		private void NormalizeFussballspielerBirthdayTimers() {
			List<Fussballspieler> team = Cache.Data;
			for (int i = 0; i < team.Count; i++) {
				Fussballspieler fussballspieler = team [i];
				fussballspieler.NextGeburtstag = IoC.Get<IBackendDeltaTimeRepository> ().Normalize (fussballspieler.NextGeburtstag);
			}
		}

		/// <summary>
		/// Does nothing for an empty cache. A birthday already past gives a negative span that is
		/// clamped to 0, so the callback fires as soon as possible. For example, a birthday 90
		/// seconds ahead gives 90, and one 30 seconds ago gives 0.
		/// </summary>
		private void StartBirthdayTimer() {
			if (Cache.Data.Count == 0) {
				return;
			}
			DateTime earliestBody = AlterungsHelper.GetEarliestGeburtstag (Cache.Data);
			double duration = (earliestBody - IoC.Get<ITime> ().GetNow ()).TotalSeconds;
			duration = Math.Max(0, duration);
			BirthdayCountdown.Cancel ();
			BirthdayCountdown.Start (duration, BirthdayCountdownCallback);
		}

		/// <summary>
		/// Publishes the incoming-birthday event only when at least one player was aged, and it
		/// lists every player with an unclaimed birthday. It does not arm the next countdown
		/// itself.
		/// </summary>
		private void BirthdayCountdownCallback() {
			if (!MakePlayerOlder ()) {
				return;
			}

			GeburtstagEventPayload incomingNotification = new GeburtstagEventPayload (GetSpielerWithNotClaimedBirthday (), GeburtstagEventType.IncomingBirthday);
			IoC.Get<IPublishSubscribe> ().Publish(incomingNotification);
		}

		/// <summary>
		/// Ages only players whose birthday has passed, and returns false when there are none.
		/// </summary>
		private bool MakePlayerOlder() {
			List<Guid> spielerWithPastBirthdays = GetSpielerWithPastBirthdays ();
			if (spielerWithPastBirthdays.Count == 0) {
				return false;
			}
			IList<FussballspielerCandidate> candidates = GetCandidates (spielerWithPastBirthdays);
			SpieleralterungKonfiguration alterungsKonfiguration = IoC.Get<IDataPackageRepository> ().GetSpielerAlterungKonfiguration ();
			List<FussballspielerTalent> fussballspielerTalents = IoC.Get<IDataPackageRepository> ().GetFussballspielerTalents ();
			DateTime now = IoC.Get<ITime> ().GetNow ();

			IEnumerable<Fussballspieler> spielers = candidates.Select (m => m.Entity);
			// store frische
			Dictionary<Guid, int> spielerFrische = new Dictionary<Guid, int>();
			for (int i = 0; i < spielers.Count (); i++) {
				Fussballspieler fussballspieler = spielers.ElementAt (i);
				spielerFrische.Add (fussballspieler.Id, fussballspieler.AktuelleFrische);
			}

			AlterungsHelper.MakeFussballspielerOlder (spielers.ToList(), now, alterungsKonfiguration, fussballspielerTalents);
				
			// restore frische

			foreach (KeyValuePair<Guid,int> item in spielerFrische) {
				Fussballspieler fussballspieler = Get (item.Key);
				fussballspieler.AktuelleFrische = item.Value;
			}
				
			return true;
		}

		private List<Guid> GetSpielerWithNotClaimedBirthday() {
			List<Guid> result = new List<Guid> ();
			for (int i = 0; i < Cache.Data.Count; i++) {
				Fussballspieler fussballspieler = Cache.Data [i];
				if (!fussballspieler.HasGeburtstagAbgeholt) {
					result.Add (fussballspieler.Id);
				}
			}
			return result;
		}

		/// <summary>
		/// A birthday exactly at now counts as past, since a span of zero is included.
		/// </summary>
		private List<Guid> GetSpielerWithPastBirthdays() {
			List<Guid> result = new List<Guid> ();
			DateTime now = IoC.Get<ITime> ().GetNow ();
			for (int i = 0; i < Cache.Data.Count; i++) {
				Fussballspieler fussballspieler = Cache.Data [i];
				double duration = (fussballspieler.NextGeburtstag - now).TotalSeconds;
				if (duration <= 0) {
					result.Add (fussballspieler.Id);
				}
			}
			return result;
		}
	}
}
