/*
 * Computes a bucket index from a player's Weltpokal history and a stage's matchmaking settings.
 */
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;

namespace Evmefen.Shared.Entities.Weltpokal.MatchmakingCalculation {
    public interface IMatchmakingCalculation {

	    int CalculateBucketIndex(WeltpokalHistory history, WeltpokalStufeMatchmaking matchmaking);
    }
}
