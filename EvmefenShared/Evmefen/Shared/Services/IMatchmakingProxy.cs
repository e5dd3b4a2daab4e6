/*
 * Declares callback-based matchmaking calls for leaderboards, the top-3 update time, game reports,
 * starting a game and enemy lookup. Each call returns nothing itself and hands a typed Response to
 * the caller's callback.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Services
{
	public interface IMatchmakingProxy
	{
		void GetLeaderboard (Action<Response<List<LeaderboardEntry>>> callback);

		void GetTop3Leaderboard (Action<Response<List<LeaderboardEntry>>> callback);

		void GetTop3UpdateTime (Action<Response<int>> callback);

		void GetGame (Guid gameId, Action<Response<Spielbericht>> callback);

		void StartGame (Action<Response<Spielbericht>> callback);

		void NextEnemy (Action<Response<EnemyInformation>> callback);

		void GetEnemy (Action<Response<EnemyInformation>> callback);
	}
}
