/*
 * Serves the friendly-match leaderboard from a static cache that every instance shares, and
 * refetches it after ten minutes. A refresh replaces the cache with an empty info object and
 * queues three commands: the season countdown, the top-three list and the full leaderboard. Their
 * callbacks fill in that object, and the full-leaderboard callback hands it to the caller.
 * CacheTime is stamped only when the season end is positive; otherwise it stays unset and the next
 * Get refetches. When the countdown expires, the top three are reloaded, the timer restarts and
 * SeasonEnded is published.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using System;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Repositories
{
	public class FreundschaftsSpieleTabelleRepository : IFreundschaftsSpieleTabelleRepository
	{
		private static readonly Cache<FreundschaftsSpieleTabelleInfo> Cache = new Cache<FreundschaftsSpieleTabelleInfo>();
		private static ICountdownCallback countdownUpdateSeason;
		
		public FreundschaftsSpieleTabelleRepository()
		{
		}

		public void Get(Action<FreundschaftsSpieleTabelleInfo> callback)
		{
			// Example: a cache stamped at 12:00 and read at 12:11 is 11 minutes old, which is more
			// than 10, so it is refreshed. An unstamped CacheTime always looks stale.
			if (Cache.Data == null || (DateTime.Now - Cache.Data.CacheTime).TotalMinutes > 10)
			{
				Refresh(callback);
			}
			else
			{
				callback.Invoke(Cache.Data);
			}
		}

		private void Refresh(Action<FreundschaftsSpieleTabelleInfo> callback)
		{
			// The commands' callbacks write into whatever Cache.Data holds at the moment they run.
			Cache.Data = new FreundschaftsSpieleTabelleInfo();

			IoC.Get<ICommandPipeline>()
				.Add(
					new GetLeaderboardTop3UpdateCommand(SetUpdateSeasonTimer)
				);

			RefreshSeason();

			var commandPipeline = IoC.Get<ICommandPipeline>();

			commandPipeline.Add(
				new GetLeaderboardCommand(
					(List<LeaderboardEntry> leaderboard) =>
					{
						Cache.Data.Entries = new List<FreundschaftsSpieleTabelleEntry>(leaderboard.Count);

						for (int position = 0; position < leaderboard.Count; position++)
						{
							Cache.Data.Entries.Add(new FreundschaftsSpieleTabelleEntry(leaderboard[position], position));
						}

						// If TimeSeasonEnds is not positive when this runs, CacheTime stays unset
						// and the next Get fetches again.
						if (Cache.Data.TimeSeasonEnds.TotalSeconds > 0)
						{
							Cache.Data.CacheTime = DateTime.Now;
						}

						callback.Invoke(Cache.Data);
					}
				)
			);
		}

		/// <summary>
		/// A positive value starts a countdown that calls TriggerSeasonEnded. Zero or less sets
		/// CacheTime to MinValue, which makes the cache stale at once.
		/// </summary>
		private void SetUpdateSeasonTimer(int seconds)
		{
			Cache.Data.TimeSeasonEnds = TimeSpan.FromSeconds(seconds);

			if (seconds > 0)
			{
				countdownUpdateSeason = IoC.Get<ICountdownCallback>();
				countdownUpdateSeason.Start(Cache.Data.TimeSeasonEnds.TotalSeconds, TriggerSeasonEnded);
			}
			else
			{
				Cache.Data.CacheTime = DateTime.MinValue;
			}
		}

		/// <summary>
		/// The new season's remaining seconds come from the data package, not from the backend
		/// command.
		/// </summary>
		private void TriggerSeasonEnded()
		{
			RefreshSeason();
			SetUpdateSeasonTimer(IoC.Get<IDataPackageRepository>().GetSecondsTillNewSeasonStarts());
			IoC.Get<IPublishSubscribe>().Publish(FreundschaftsSpieleTabelleRepositoryEvents.SeasonEnded);
		}

		private void RefreshSeason()
		{
			var commandPipeline = IoC.Get<ICommandPipeline>();
			
			commandPipeline.Add(new GetLeaderboardTop3Command(
					(List<LeaderboardEntry> leaderboard) =>
					{
						Cache.Data.Top3Entries = new List<FreundschaftsSpieleTabelleEntry>(leaderboard.Count);

						for (int position = 0; position < leaderboard.Count; position++)
						{
							Cache.Data.Top3Entries.Add(new FreundschaftsSpieleTabelleEntry(leaderboard[position], position));
						}
					}
				)
			);
		}
	}
}
