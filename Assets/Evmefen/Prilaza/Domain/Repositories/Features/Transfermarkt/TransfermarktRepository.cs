/*
 * Keeps the current transfer market offers in memory and carries out buying, selling and free
 * refreshes of them through the command pipeline. SetCache is the entry point for new offers: it
 * normalizes and checks their expiry, restarts the scout countdown and queues avatar caching.
 * AngeboteAbgeholt routes freshly fetched offers through SetCache after dropping the avatars of
 * the previous unsigned offers. Purchases and sales finish in callbacks that update the player and
 * resource repositories and publish tracking events. When the countdown ends, the offers are
 * marked stale and an event announces that new ones are available. Most members read
 * TransfermarktAngebote, so SetCache must have run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Transfermarkt;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands.Transfermarkt;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Features.Transfermarkt;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt
{
  public class TransfermarktRepository : ITransfermarktRepository
  {
    public TransfermarktAngebote TransfermarktAngebote { get; set; }
    public bool IsAngebotValid { get; private set; }

    /// <summary>
    /// Resolved from the IoC container on every access instead of being held in a field.
    /// </summary>
    private IDataPackageRepository DataRepo
    {
      get
      {
        return IoC.Get<IDataPackageRepository>();
      }
    }

    /// <summary>
    /// Countdown that calls TimerFinished; it is resolved on the first started timer and reused
    /// afterwards, being cancelled before each restart.
    /// </summary>
    private ICountdownCallback kaufenTimer;

    /// <summary>
    /// Mutates the passed offers: ValidUntil is converted through
    /// IBackendDeltaTimeRepository.Normalize before it is compared with the current time and
    /// stored. The offers are assigned before the timer and avatar steps because both read
    /// this.TransfermarktAngebote. callback runs only once the avatar caching queued by
    /// CacheAvatarAngebote has completed.
    /// </summary>
    public void SetCache(TransfermarktAngebote angebote, Action callback)
    {
      angebote.ValidUntil = IoC.Get<IBackendDeltaTimeRepository>().Normalize(angebote.ValidUntil);
      this.IsAngebotValid = angebote.ValidUntil >= IoC.Get<ITime>().GetNow();
      this.TransfermarktAngebote = angebote;
      this.StartComebackTimer();
      this.CacheAvatarAngebote(callback);
    }

    /// <summary>
    /// Builds a new wrapper on each call from the cached offers and the transfer market building in
    /// the data package, adding one candidate per offer and the current validity flag.
    /// </summary>
    public TransfermarktAngeboteWrapper GetAngeboteWrapper()
    {
      TransfermarktAngeboteWrapper wrapper = new TransfermarktAngeboteWrapper(this.TransfermarktAngebote, this.DataRepo.GetTransfermarktGebaeude());
      wrapper.FussballspielerCandidates = this.GetFussballspielerCandidates();
      wrapper.IsAngeboteValid = this.IsAngebotValid;
      return wrapper;
    }

    /// <summary>
    /// Prices every candidate currently in the squad with TransfermarktCalculator against the data
    /// package cache; a candidate seen twice would keep one entry holding the last price.
    /// </summary>
    public TransfermarktVerkaufenAngebote GetVerkaufenAngebote()
    {
      var angebote = new TransfermarktVerkaufenAngebote();
      var candidates = IoC.Get<IFussballspielerRepository>().GetAllCandidates();

      foreach (var candidate in candidates)
      {
        var price = TransfermarktCalculator.GetVerkaufPrice(candidate.Entity, this.DataRepo.GetCache());
        angebote.AddPriceForCandidate(candidate, price);
      }

      return angebote;
    }

    /// <summary>
    /// The result goes to OnVerkaufenCompleted, which does not call finishedCallback when the sale
    /// is reported as failed.
    /// </summary>
    public void VerkaufeSpieler(FussballspielerCandidate candidate, Action finishedCallback)
    {
      var command = new FussballspielerVerkaufenCommand(candidate.Id, resource => { this.OnVerkaufenCompleted(candidate, resource, finishedCallback); });

      IoC.Get<ICommandPipeline>().Add(command);
    }

    /// <summary>
    /// Requests new offers at no cost; the result, or null on failure, is handled by
    /// AngeboteAbgeholt.
    /// </summary>
    public void HoleAngeboteForFree(Action finishedCallback)
    {
      var command = new NewAngeboteForFreeCommand(angebote => { this.AngeboteAbgeholt(angebote, finishedCallback); });

      IoC.Get<ICommandPipeline>().Add(command);
    }

    /// <summary>
    /// Only sets a flag on the cached offers, so SetCache must have run first; no event is
    /// published here.
    /// </summary>
    public void OnTransfermarktAufgewertet()
    {
      this.TransfermarktAngebote.CanGetNewAngeboteForFree = true;
    }

    public void KaufeSpieler(FussballspielerCandidate candidate, Action finishedCallback)
    {
      var command = new FussballspielerKaufenCommand(candidate.Id, (response) =>
                                                         {
                                                           // A failed purchase notifies an HTTP error and
                                                           // returns without calling finishedCallback, so a
                                                           // caller waiting on it gets no completion signal.
                                                           if (!response.KaufeSuccessful)
                                                           {
                                                             IoC.Get<IEventSystem>()
                                                                       .Notify(CommunicationErrorEvent.HttpError);
                                                             return;
                                                           }

                                                           OnKaufenCompleted(response, finishedCallback);
                                                         });

      IoC.Get<ICommandPipeline>().Add(command);
    }

    /// <summary>
    /// The position is normalized before the lookup, so positions that normalize to the same value
    /// share one limit.
    /// </summary>
    public int GetPositionsKaderlimit(Fussballspielerposition position)
    {
      var limit = IoC.Get<IMannschaftsquatierRepository>()
                     .GetNormalizedPositionLimit(position.Normalize());
      return limit;
    }

    public bool IsPositionsLimitReached(Fussballspielerposition position)
    {
      var playerCount = IoC.Get<IFussballspielerRepository>()
                           .GetAllCandidates()
                           .Count(c => c.NormalizedPosition == position.Normalize());

      return this.GetPositionsKaderlimit(position) >= playerCount;
    }

    /// <summary>
    /// False for players who have no offer in the cached list; true only when their offer carries
    /// KaderlimitIgnorieren.
    /// </summary>
    public bool CanExceedKaderlimit(FussballspielerCandidate candidate)
    {
      var angebot = this.GetAngebotByFussballspieler(candidate);
      return angebot != null && angebot.KaderlimitIgnorieren;
    }

    /// <summary>
    /// Called by kaufenTimer when the scout countdown ends; it marks the cached offers stale and
    /// announces that new ones can be fetched.
    /// </summary>
    public void TimerFinished()
    {
      this.IsAngebotValid = false;
      IoC.Get<IPublishSubscribe>().Publish(TransfermarktRepositoryEvents.NewAngeboteAvailable);
    }

    private void AngeboteAbgeholt(TransfermarktAngebote angebote, Action finishedCallback)
    {
      // On failure the error event is published and finishedCallback still runs, so the caller is
      // released without any new offers being stored.
      if (angebote == null)
      {
        IoC.Get<IPublishSubscribe>().Publish(CommunicationErrorEvent.HttpError);

        if (finishedCallback != null)
        {
          finishedCallback();
        }

        return;
      }

      this.IsAngebotValid = true;
      // Must run before SetCache replaces this.TransfermarktAngebote; it frees the avatars of the
      // old offers that were not signed.
      ClearAvatarAngebote(this.TransfermarktAngebote);

      this.SetCache(angebote, 
        () =>
        {
          if (finishedCallback != null)
          {
            finishedCallback();
          }

          IoC.Get<IPublishSubscribe>().Publish(TransfermarktRepositoryEvents.NewAngeboteAbgeholt);
        });
    }

    private void StartComebackTimer()
    {
      var wrapper = this.GetAngeboteWrapper();
      if (wrapper == null)
      {
        return;
      }

      // A zero or negative remaining time starts no countdown and leaves any running one
      // untouched.
      if (wrapper.TimeToScoutComeback <= TimeSpan.Zero)
      {
        return;
      }

      var remainigTime = wrapper.TimeToScoutComeback;

      UnityEngine.Debug.Log("Transfermarkt: START TIMER with remainingTime: " + remainigTime);

      // Cancelling before Start replaces any countdown still running from an earlier SetCache.
      this.kaufenTimer = this.kaufenTimer ?? IoC.Get<ICountdownCallback>();
      this.kaufenTimer.Cancel();
      // For example, a TimeToScoutComeback of 2 minutes 30 seconds starts a 150-second countdown.
      this.kaufenTimer.Start(remainigTime.TotalSeconds, this.TimerFinished);
    }

    private List<FussballspielerCandidate> GetFussballspielerCandidates()
    {
      List<FussballspielerCandidate> candidates = new List<FussballspielerCandidate>();
      foreach (var angebot in this.TransfermarktAngebote.Angebote)
      {
        var candidateBuilder = new FussballspielerCandidateBuilder();
        candidateBuilder.Fussballspieler = angebot.Fussballspieler;

        candidates.Add(FussballspielerCandidate.CreateInstance(candidateBuilder, false));
      }
      return candidates;
    }

    private void CacheAvatarAngebote(Action finishedCallback)
    {
      List<Fussballspieler> spielerList = new List<Fussballspieler>();
      foreach (var angebot in this.TransfermarktAngebote.Angebote)
      {
        spielerList.Add(angebot.Fussballspieler);
      }

      // The work is wrapped for ILoginQueueManager, and dequeue is the action the queue supplies;
      // it is called after finishedCallback, so the queue moves on only once the avatars exist and
      // the caller has been notified.
      Action<Action> action = (dequeue) =>
      {
        SingletonMonoBehaviour<FussballspielerBuilder>.Instance.StartCoroutine(
          SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler(spielerList, false, () =>
          {
            this.OnFussballspielerAvatareCreated(finishedCallback);
            dequeue();
          }, null)
        );
      };

      IoC.Get<ILoginQueueManager>().Enqueue(action);
    }

    private void OnFussballspielerAvatareCreated(Action finishedCallback)
    {
      if (finishedCallback != null)
      {
        finishedCallback();
      }
    }

    private void OnVerkaufenCompleted(FussballspielerCandidate candidate, Resource resource, Action finishedCallback)
    {
      // A value of -1 or below marks a failed sale: an HTTP error is notified, the player stays
      // cached and finishedCallback is not called.
      if (resource.Value <= -1)
      {
        IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
        return;
      }

      // The player is removed and the proceeds are credited before tracking, so the tracked
      // resource total already includes the proceeds.
      IoC.Get<IFussballspielerRepository>().RemoveSpielerFromCache(candidate.Id);
      IoC.Get<IResourcesRepository>().Raise(resource.Type, resource.Value);

      var trackingProperties = new PlayerLostTrackingProperties(candidate, PlayerLostType.Sold, resource);
      IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.PlayerLost, trackingProperties.Init()));

      var resourcesTrackingProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(resource.Type), resource.Value.ToString(), "PlayerSold").Init();
      // Euro proceeds are tracked as coins; every other resource type is tracked as champions
      // points.
      var resourcesPerspective = resource.Type == ResourceType.Euro ? TrackingEvents.PlayerSoldCoins : TrackingEvents.PlayerSoldChampionsPoints;
      IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(resourcesPerspective, resourcesTrackingProperties));

      if (finishedCallback != null)
      {
        finishedCallback();
      }
    }

    private void OnKaufenCompleted(KaufeFussballspielerResponse response, Action finishedCallback)
    {
      // The offer bookkeeping runs in the callback of AddFussballspieler, after the player has
      // been added, and finishedCallback is called from there.
      IoC.Get<IFussballspielerRepository>().AddFussballspieler(response.Fussballspieler, candidateInTeam =>
      {
        // Every offer whose player Id matches is marked signed and charged its price; i, the
        // offer's index in the list, is passed to tracking.
        for (int i = 0; i < this.TransfermarktAngebote.Angebote.Count; i++)
        {
          TransfermarktAngebot angebot = this.TransfermarktAngebote.Angebote[i];
          Fussballspieler spieler = angebot.Fussballspieler;
          if (spieler.Id == response.Fussballspieler.Id)
          {
            angebot.Verpflichtet = true;
            Resource resource = angebot.Price;

            IoC.Get<IResourcesRepository>().Reduce(resource.Type, resource.Value);

            var candidate = IoC.Get<IFussballspielerRepository>().GetCandidate(response.Fussballspieler);
            var trackingProperties = new PlayerGainedTrackingProperties(candidate, PlayerGainedType.Purchased, resource, i);
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.PlayerGained, trackingProperties.Init()));

            // The amount is tracked as a negative string, so a price of 500 becomes "-500".
            var resourcesTrackingProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(resource.Type), string.Concat("-", resource.Value), "PlayerPurchased").Init();
            var resourcesPerspective = resource.Type == ResourceType.Euro ? TrackingEvents.PlayerPurchasedCoins : TrackingEvents.PlayerPurchasedChampionsPoints;
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(resourcesPerspective, resourcesTrackingProperties));
          }
        }

        finishedCallback();
      });
    }

    private TransfermarktAngebot GetAngebotByFussballspieler(FussballspielerCandidate candidate)
    {
      // Linear search by player Id: the first match is returned, and null means the candidate is
      // not on offer.
      foreach (var angebot in this.TransfermarktAngebote.Angebote)
      {
        Fussballspieler spieler = angebot.Fussballspieler;

        if (spieler.Id == candidate.Entity.Id)
        {
          return angebot;
        }
      }

      return null;
    }

    private void ClearAvatarAngebote(TransfermarktAngebote angebote)
    {
      if (angebote == null)
      {
        return;
      }

      // Signed offers are left out so that the avatars of players now in the team stay cached.
      var angeboteToClear = angebote.Angebote.Where(m => !m.Verpflichtet);

      // Nothing is removed when every offer was signed or the list is empty.
      if (!angeboteToClear.Any())
      {
        return;
      }

      var removableAvatarList = angeboteToClear.Select(m => m.Fussballspieler.Id).ToList();
      SingletonMonoBehaviour<FussballspielerBuilder>.Instance.RemoveTeamAvatareFromCache(removableAvatarList);
    }
  }
}
