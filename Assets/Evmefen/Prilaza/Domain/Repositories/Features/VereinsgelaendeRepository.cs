/*
 * Sends building placement and move requests for the club grounds through the command pipeline and
 * mirrors their results in a cached map state. The cache field is static, so every instance shares
 * one MapState. SetCache must supply that MapState before AddMapEntry or a move result touches
 * Cache.Data. Build registers the new building with IGebaeudeRepository and adds its map entry
 * once the server returns an instance id.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
  public class VereinsgelaendeRepository : IVereinsgelaendeRepository
  {
    private static readonly Cache<MapState> Cache = new Cache<MapState>();

    /// <summary>
    /// Returns true as soon as the command is queued. The real outcome arrives later through
    /// callback, which receives null when the server returns -1; in that case neither the building
    /// repository nor the map cache is changed.
    /// </summary>
    public bool Build(Gebaeude gebaeude, VereinsgelaendeVector position, Action<MapEntry> callback)
    {
      var request = new BauenGebaeudeRequest
                      {
                        BauPosition = position, 
                        GebaeudeUniqueId = gebaeude.UniqueId
                      };

      var command = new BuildBuildingCommand(request, instanceId =>
                                                          {
                                                            if (instanceId == -1)
                                                            {
                                                              callback(null);
                                                              return;
                                                            }

                                                            var repo = IoC.Get<IGebaeudeRepository>();
                                                            repo.AddGebaeude(instanceId, gebaeude);

                                                            var mapEntry = AddMapEntry(instanceId, gebaeude, position);
                                                            callback(mapEntry);
                                                          });

      IoC.Get<ICommandPipeline>().Add(command);

      return true;
    }

    public void SetCache(MapState vereinsgelaende)
    {
      Cache.Data = vereinsgelaende;
    }

    public MapState GetMapState()
    {
      return Cache.Data;
    }

    public void Move(long gebaeudeInstanceId, VereinsgelaendeVector southWestCell, Action<bool> action)
    {
      var request = new VerschiebenGebauedeRequest() { GebaeudeInstanceId = gebaeudeInstanceId, NewPosition = southWestCell };
      // In the result handler the cached entry is moved before action runs, so the callback
      // already sees the new position.
      var command = new MoveBuildingCommand(request, result => 
      {
        SetGebaeudePosition(gebaeudeInstanceId, southWestCell);
        action(result);
      }, HasError);

      IoC.Get<ICommandPipeline>().Add(command);
    }

    /// <summary>
    /// Publishes an HTTP error for a false result and returns true in that case, so a true return
    /// means an error occurred.
    /// </summary>
    public bool HasError(bool result)
    {
      if (!result)
      {
        IoC.Get<IPublishSubscribe>().Publish(CommunicationErrorEvent.HttpError);
      }

      return !result;
    }

    public MapEntry AddMapEntry(long instanceId, Gebaeude gebaeude, VereinsgelaendeVector position)
    {
      // Size is copied from the building's size into a new vector, and the entry is added to the
      // shared map state.
      var spawnEntry = new MapEntry
      {
        InstanceId = instanceId,
        SouthWestCell = position,
        Size = new VereinsgelaendeVector(gebaeude.Size.X, gebaeude.Size.Y)
      };

      Cache.Data.AddMapEntry(spawnEntry);
      return spawnEntry;
    }

    private static void SetGebaeudePosition(long gebaeudeInstanceId, VereinsgelaendeVector southWestCell)
    {
      var entry = Cache.Data.MapEntries.FirstOrDefault(x => x.InstanceId == gebaeudeInstanceId);
      // An instance id with no map entry is ignored.
      if (entry != null) entry.SouthWestCell = southWestCell;
    }
  }
}
