/*
 * Implements IWeltpokalRanglisteRepository with no state and no behaviour: its only member,
 * SetCache, accepts the current stage and returns at once.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielberichtFeature;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
  public class WeltpokalRanglisteMockRepository : IWeltpokalRanglisteRepository
  {
    /// <summary>
    /// currentStufe is discarded and nothing is stored, so calling this has no effect and nothing
    /// can be read back later.
    /// </summary>
    public void SetCache(int currentStufe)
    {
    }
  }
}
