/*
 * League version of the enemy repository. Init must set the matchday and display name before a
 * pick. On a cache miss it fetches the opponent with GetLigaEnemyCommand for Spieltag instead of
 * the generic command.
 */
using System;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Command;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories
{
	public class LigaEnemyRepository : EnemyRepository
	{
		public LigaEnemyRepository()
		{
		}

		public int Spieltag { get; set; }
		public string EnemyName { get; set; }

		public void Init(int spieltag, string enemyName)
		{
			Spieltag = spieltag;
			EnemyName = enemyName;
		}


		protected override void PickEnemy(Action<Entities.EnemyWrapper> callback, bool isBlocking)
		{
			if (Cache.Data == null || Cache.Data.Id == Guid.Empty || Cache.Data.MatchId == Guid.Empty)
			{
				CommandPipeline.Add(
					new GetLigaEnemyCommand(
						Spieltag,
						(enemyInformation) =>
						{
							// The name is overwritten before caching, so later cache hits also
							// carry EnemyName.
							enemyInformation.Name = EnemyName;
							SetCacheInternal(enemyInformation);
							CreateEnemyWrapper(enemyInformation, callback);
						})
					);
			}
			else
			{
				CreateEnemyWrapper(Cache.Data, callback);
			}
		}
	}
}
