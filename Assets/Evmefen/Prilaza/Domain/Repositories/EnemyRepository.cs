/*
 * Keeps one cached enemy record per repository instance and turns it into an EnemyWrapper for
 * callers. PickEnemy answers from the cache when the record has a non-empty Id and MatchId;
 * otherwise it queues a GetEnemyCommand on the command pipeline. PickNextEnemy always queues a
 * NextEnemyCommand. Both command callbacks store the result in the cache before building the
 * wrapper, so later picks reuse it until Refresh clears it. CreateEnemyWrapper resolves each
 * lineup slot's player id against the team list and builds one lineup model and one candidate
 * model per filled slot.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories
{
	public class EnemyRepository : IEnemyRepository
	{
		/// <summary>
		/// Protected so subclasses can check and reuse the cached record in their own PickEnemy
		/// overrides.
		/// </summary>
		protected readonly Cache<EnemyInformation> Cache = new Cache<EnemyInformation>();
		
		public EnemyRepository()
		{
		}

		/// <summary>
		/// Resolved from IoC on every access rather than stored in a field.
		/// </summary>
		public ICommandPipeline CommandPipeline
		{
			get { return IoC.Get<ICommandPipeline>(); }
		}

		public void SetCache(EnemyInformation enemyInformation)
		{
			SetCacheInternal(enemyInformation);
		}

		public EnemyInformation GetCache()
		{
			return Cache.Data;
		}
		
		/// <summary>
		/// Clearing first forces PickEnemy past the cache check, so a fetch is always queued. The
		/// request is non-blocking and the empty callback discards the wrapper; only the cache
		/// update matters here.
		/// </summary>
		public void Refresh() {
			Cache.Data = null;
			PickEnemy(enemy => { }, false);
		}
		
		/// <summary>
		/// Public picks always queue a blocking fetch when the cache misses.
		/// </summary>
		public void PickEnemy(Action<EnemyWrapper> callback)
		{
			PickEnemy(callback, true);
		}

		/// <summary>
		/// Ignores the cache and always asks the backend. The new record replaces the cached one
		/// before the callback sees its wrapper.
		/// </summary>
		public void PickNextEnemy(Action<EnemyWrapper> callback)
		{
			CommandPipeline.Add(
				new NextEnemyCommand(
					enemyInformation =>
						{
							SetCacheInternal(enemyInformation);
							CreateEnemyWrapper(enemyInformation, callback);
						})
				);
		}

		protected virtual void PickEnemy(Action<EnemyWrapper> callback, bool isBlocking)
		{
			// A record counts as missing when it is null or either its Id or its MatchId is
			// Guid.Empty.
			if (Cache.Data == null || Cache.Data.Id == Guid.Empty || Cache.Data.MatchId == Guid.Empty)
			{
				CommandPipeline.Add(
					new GetEnemyCommand(
						enemyInformation =>
							{
								SetCacheInternal(enemyInformation);
								CreateEnemyWrapper(enemyInformation, callback);
							},
						isBlocking)
					);
			}
			else
			{
				CreateEnemyWrapper(Cache.Data, callback);
			}
		}

		/// <summary>
		/// The callback runs synchronously at the end of this method, whether the record came from
		/// the cache or from a command result.
		/// </summary>
		protected void CreateEnemyWrapper(EnemyInformation enemyInformation, Action<EnemyWrapper> callback)
		{
			var aufstellung = new Dictionary<Fussballspielerposition, SpielberichtFussballspieler>();

			// A slot holding Guid.Empty maps to null. An id that matches no team member also gives
			// null, because List.Find returns the default for no match.
			foreach (var aufstellungEntry in enemyInformation.CurrentAufstellung)
			{
				aufstellung.Add(
					aufstellungEntry.Key,
					aufstellungEntry.Value == Guid.Empty
						? null
						: enemyInformation.Team.Find(x => x.Id == aufstellungEntry.Value));
			}

			var enemyWrapper = new EnemyWrapper
				{
					Entity = enemyInformation,
					CurrentAufstellung = new List<AufstellungsModelData>()
				};

			// One builder is reused for every slot. The malus positions are fetched once here, and
			// Fussballspieler and Position are reassigned before each CreateInstance call.
			var aufstellungBuilder = new AufstellungsModelDataBuilder
				{
					MalusFussballspielerPositionen = IoC.Get<IDataPackageRepository>().GetMalusFussballspielerPositionen()
				};

			var fussballspielerCandidateBuilder = new FussballspielerCandidateBuilder();

			foreach (var position in aufstellung.Keys)
			{
				var spielberichtFussballspieler = aufstellung[position];

				// Empty or unresolved slots are skipped, so both wrapper lists can hold fewer
				// entries than the lineup has positions.
				if (spielberichtFussballspieler == null)
					continue;

				Fussballspieler fussballspieler = new Fussballspieler
					{
						Avatar = spielberichtFussballspieler.Avatar,
						Id = spielberichtFussballspieler.Id,
						Position = spielberichtFussballspieler.Position,
						Nachname = spielberichtFussballspieler.Nachname,
						Vorname = spielberichtFussballspieler.Vorname,
						Spielerstaerke = spielberichtFussballspieler.Spielerstaerke,
						FaehigkeitsSlots = spielberichtFussballspieler.FaehigkeitsSlots
					};

				aufstellungBuilder.Fussballspieler = fussballspieler;
				aufstellungBuilder.Position = position;

				enemyWrapper.CurrentAufstellung.Add(AufstellungsModelData.CreateInstance(aufstellungBuilder));

				fussballspielerCandidateBuilder.Fussballspieler = fussballspieler;

				enemyWrapper.Fussballspieler.Add(FussballspielerCandidate.CreateInstance(fussballspielerCandidateBuilder));
			}

			callback.Invoke(enemyWrapper);
		}

		protected void SetCacheInternal(EnemyInformation enemyInformation)
		{
			Cache.Data = enemyInformation;
		}
		
		/// <summary>
		/// Maps each position's special-action id to the Spezialaktion returned by the data package
		/// repository, resolving that repository once per entry.
		/// </summary>
		private Dictionary<Fussballspielerposition, Spezialaktion> GetSpezialaktionen(Dictionary<Fussballspielerposition, long> aufstellungSpezialaktionen)
		{
			var result = new Dictionary<Fussballspielerposition, Spezialaktion>();
			foreach (var position in aufstellungSpezialaktionen.Keys)
			{
				var spezialaktionId = aufstellungSpezialaktionen[position];
				result.Add(position, IoC.Get<IDataPackageRepository>().GetSpezialaktion(spezialaktionId));
			}
			return result;
		}

	}
}
