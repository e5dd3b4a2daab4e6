/*
 * Contract seeded from the own Matchplan and a WeltpokalGegenspieler that returns one
 * WeltpokalSpielWrapper.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
    public interface IWeltpokalSpielRepository
    {
        void SetCache(Matchplan ownMatchplan, WeltpokalGegenspieler gegenspieler);

        WeltpokalSpielWrapper Get();
    }
}
