/*
 * Supplies world cup opponents. It fetches them with GetWeltpokalGegenspielerCommand only while
 * the inherited cache is empty, and otherwise wraps the cached data directly. A fetched result is
 * stored through SetCacheInternal before it is wrapped, so later calls are served from the cache.
 */
using System;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
  public class WeltpokalGegenspielerRepository : GegenspielerRepository
  {
    /// <summary>
    /// Performs no work.
    /// </summary>
    public void Init()
    {
    }

    protected override void GetGegenspieler(Action<GegenspielerWrapper> callback, bool isBlocking)
    {
      if (Cache.Data == null)
      {
        var command = new GetWeltpokalGegenspielerCommand(
          gegenspieler => {
                            SetCacheInternal(gegenspieler);
                            CreateGegenspielerWrapper(gegenspieler, callback);
                          }, isBlocking
        );

        CommandPipeline.Add(command);
      }
      else
      {
        CreateGegenspielerWrapper(Cache.Data, callback);
      }
    }
  }
}
