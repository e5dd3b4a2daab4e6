/*
 * Implements the matchmaking calls by forwarding each one to the inherited SendRequest with a
 * fixed route under /Matchmaking, a payload and the caller's callback. Only GetGame sends real
 * data, the game id. Every other call sends an empty string as its body.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Services
{
	public class MatchmakingProxy : BackendProxy, IMatchmakingProxy
	{
		public void GetLeaderboard (Action<Response<List<LeaderboardEntry>>> callback)
		{
			// The first type argument must match the callback's Response type. The second type
			// argument is the payload type, here String.
			SendRequest<List<LeaderboardEntry>, String> ("/Matchmaking/GetLeaderboard", String.Empty, callback);
		}

		public void GetTop3Leaderboard (Action<Response<List<LeaderboardEntry>>> callback)
		{
			SendRequest<List<LeaderboardEntry>, String> ("/Matchmaking/GetTop3Leaderboard", String.Empty, callback);
		}

		public void GetTop3UpdateTime (Action<Response<int>> callback)
		{
			SendRequest<int, String> ("/Matchmaking/GetTop3UpdateTime", String.Empty, callback);
		}

		public void GetGame (Guid gameId, Action<Response<Spielbericht>> callback)
		{
			// Unlike the other calls, the payload is a Guid. The result is a Spielbericht, the
			// same type that StartGame delivers.
			SendRequest<Spielbericht, Guid> ("/Matchmaking/GetGame", gameId, callback);
		}

		public void StartGame (Action<Response<Spielbericht>> callback)
		{
			SendRequest<Spielbericht, String> ("/Matchmaking/StartGame", String.Empty, callback);
		}

		/// <summary>
		/// This call has the same types and empty payload as GetEnemy; only the route differs.
		/// </summary>
		public void NextEnemy (Action<Response<EnemyInformation>> callback)
		{
			SendRequest<EnemyInformation, String> ("/Matchmaking/NextEnemy", String.Empty, callback);
		}

		public void GetEnemy (Action<Response<EnemyInformation>> callback)
		{
			SendRequest<EnemyInformation, String> ("/Matchmaking/GetEnemy", String.Empty, callback);
		}
	}
}
