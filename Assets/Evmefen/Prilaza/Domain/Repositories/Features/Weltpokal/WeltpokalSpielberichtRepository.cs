/*
 * Starts a world cup match through StartWeltpokalGameCommand. When the match report arrives, it
 * updates lootbox opening conditions and stores the wrapped report in the static
 * latestSpielberichtWrapper inherited from SpielberichtRepository. It then sends tracking events
 * and records the report for the world cup user. The caller's callback receives that wrapper, and
 * the world cup button is told to refresh only after the callback has returned.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
  public class WeltpokalSpielberichtRepository : SpielberichtRepository, IWeltpokalSpielberichtRepository
  {
    public override void StartMatch(Action<SpielberichtWrapper> callback)
    {
      CommandPipeline.Add(new StartWeltpokalGameCommand((result) =>
      {
        UnityEngine.Debug.Log("For Tester Spielbericht Id: " + result.Id);

        // Only a home win counts towards the Spiele condition, while home goals always count
        // towards Tore: a 3:1 adds 1 and 3, and a 2:2 adds 0 and 2.
        if (result.HeimTore > result.AuswaertsTore)
        {
          IoC.Get<ILootboxRepository>().IncreaseOeffnungsBedingungen(LootboxBedingung.Spiele, 1);
        }

        IoC.Get<ILootboxRepository>().IncreaseOeffnungsBedingungen(LootboxBedingung.Tore, result.HeimTore);

        var publish = IoC.Get<IPublishSubscribe>();

        publish.Publish(SpielberichtRepositoryEvents.MatchStarted);

        // Stored before the tracking event and the callback, which both read this shared static
        // field.
        SpielberichtRepository.latestSpielberichtWrapper = SpielberichtFeature.WrapSpielbericht.Wrap(result);

        publish.Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.MatchStarted, new MatchStartedTrackingProperties(SpielberichtRepository.latestSpielberichtWrapper, false).Init()));

        SpielberichtRepository.CheckAndThrowAmplitudeEvent(result);

        UpdateWeltpokalUserRepro(result);

        callback(SpielberichtRepository.latestSpielberichtWrapper);

        IoC.Get<IPublishSubscribe>().Publish(WeltpokalEvents.UpdateWeltpokalButton);
      }));
    }

    private void UpdateWeltpokalUserRepro(Evmefen.Shared.Entities.Spielbericht spielbericht)
    {
      IoC.Get<IWeltpokalUserRepository>().AddSpielbericht(spielbericht);
    }
  }
}
