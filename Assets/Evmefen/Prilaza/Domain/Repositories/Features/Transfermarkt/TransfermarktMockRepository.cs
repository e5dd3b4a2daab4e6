/*
 * Simulates the transfer market on the client: offers are generated in memory with random players,
 * while buying and selling go through commands added to the command pipeline. HoleAngeboteForFree
 * records the current building level, fills angebotList with one offer per unlocked slot, sets
 * validUntil, publishes an event and starts a countdown whose end calls TimerFinished to mark the
 * offers invalid. GetAngeboteWrapper copies validUntil and angebotList into the shared
 * transfermarktAngebote object on every call, and both the generator and the timer read their
 * settings through it. SetCache replaces that object, but the next GetAngeboteWrapper overwrites
 * its ValidUntil and Angebote with the local fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Transfermarkt;
using Evmefen.Prilaza.Network.Commands.Transfermarkt;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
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
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt
{
    public class TransfermarktMockRepository : ITransfermarktRepository
    {
        /// <summary>
        /// Set to true by HoleAngeboteForFree and to false by TimerFinished; SetCache sets it by
        /// comparing the given expiry with the current time.
        /// </summary>
        public bool IsAngebotValid { get; private set; }
        /// <summary>
        /// Resolved from the IoC container on each access rather than stored.
        /// </summary>
        private IGebaeudeRepository GebaeudeRepo { get { return IoC.Get<IGebaeudeRepository>(); } }
        private IDataPackageRepository DataRepo { get { return IoC.Get<IDataPackageRepository>(); } }
        /// <summary>
        /// Fetched on the first StartComebackTimer and reused afterwards; it is cancelled before
        /// each start so only one countdown is pending.
        /// </summary>
        private ICountdownCallback kaufenTimer;

        private TransfermarktAngebote transfermarktAngebote = new TransfermarktAngebote();
        /// <summary>
        /// Expiry of the generated offers; it starts at construction time and only
        /// GenerateFussballspieler moves it forward.
        /// </summary>
        private DateTime validUntil = DateTime.UtcNow;
        /// <summary>
        /// Building level recorded at the last free fetch, compared with the current level to
        /// decide whether a free refresh is offered.
        /// </summary>
        private int gebaeudeStufe = 1;
        /// <summary>
        /// The same list instance is assigned to transfermarktAngebote.Angebote on each
        /// GetAngeboteWrapper call, so it is cleared and refilled in place rather than replaced.
        /// </summary>
        private List<TransfermarktAngebot> angebotList = new List<TransfermarktAngebot>();

        public TransfermarktMockRepository()
        {
            
        }

        public void SetCache(TransfermarktAngebote angebote, Action callback)
        {
            transfermarktAngebote = angebote;
            // An expiry equal to the current time still counts as valid.
            IsAngebotValid = angebote.ValidUntil >= IoC.Get<Assets.Evmefen.Framework.Platform.ITime>().GetNow();
            if (callback != null) callback();
        }

        public TransfermarktAngeboteWrapper GetAngeboteWrapper()
        {
            transfermarktAngebote.ValidUntil = validUntil;
            transfermarktAngebote.Angebote = angebotList;
            string gebaeudeID = DataRepo.GetTransfermarktGebaeude().UniqueId;
            int gebaeudeStufeTransfermarkt = GebaeudeRepo.GetGebaeudeWrapper(GebaeudeRepo.FindInstanceByUniqueId(gebaeudeID)).CurrentGebaeudeLevel;
            // Example: recorded level 1 and current level 2 gives true, current level 1 gives
            // false; this replaces any value set by OnTransfermarktAufgewertet.
            transfermarktAngebote.CanGetNewAngeboteForFree = gebaeudeStufe < gebaeudeStufeTransfermarkt;

            var wrapper = new TransfermarktAngeboteWrapper(transfermarktAngebote, DataRepo.GetTransfermarktGebaeude());
            wrapper.FussballspielerCandidates = GetFussballspielerCandidates();
            wrapper.IsAngeboteValid = IsAngebotValid;

            return wrapper;
        }

        public TransfermarktVerkaufenAngebote GetVerkaufenAngebote()
        {
            var angebote = new TransfermarktVerkaufenAngebote();
            var candidates = IoC.Get<IFussballspielerRepository>().GetAllCandidates();

            foreach(var candidate in candidates)
            {
                // Each candidate's sale price comes from TransfermarktCalculator using the data
                // package cache.
                var price = TransfermarktCalculator.GetVerkaufPrice(candidate.Entity, DataRepo.GetCache());
                angebote.AddPriceForCandidate(candidate, price);
            }

            return angebote;
        }

        public int GetPositionsKaderlimit(Fussballspielerposition position)
        {
            var normalizedPosition = position.Normalize();
            return IoC.Get<IMannschaftsquatierRepository>().GetNormalizedPositionLimit(normalizedPosition);
        }

        public bool IsPositionsLimitReached(Fussballspielerposition position)
        {
            var normalizedPosition = position.Normalize();
            int positionKaderlimit = GetPositionsKaderlimit(position);
            var spaeler = IoC.Get<IFussballspielerRepository>()
                             .GetAllCandidates()
                             .Where(c => c.NormalizedPosition == normalizedPosition);
            // True when the limit is greater than or equal to the number of squad players at the
            // normalized position, e.g. limit 3 with 3 players gives true, with 4 players false.
            return positionKaderlimit >= spaeler.Count();
        }

        public void VerkaufeSpieler(FussballspielerCandidate candidate, Action finishedCallback)
        {
            // The candidate and callback are captured so the response can be applied in
            // OnVerkaufenCompleted.
            var command = new FussballspielerVerkaufenCommand(candidate.Id, (resource) => OnVerkaufenCompleted(candidate, resource, finishedCallback));
            IoC.Get<ICommandPipeline>().Add(command);
        }

        public void HoleAngeboteForFree(Action finishedCallback)
        {
            string gebaeudeID = DataRepo.GetTransfermarktGebaeude().UniqueId;
            // Recording the level here makes GetAngeboteWrapper report no free refresh until the
            // building level rises above it.
            gebaeudeStufe = GebaeudeRepo.GetGebaeudeWrapper(GebaeudeRepo.FindInstanceByUniqueId(gebaeudeID)).CurrentGebaeudeLevel;
            IsAngebotValid = true;

            // Must follow the level update, because slot tier and slot count are derived from
            // gebaeudeStufe.
            GenerateFussballspieler();

            IoC.Get<IPublishSubscribe>().Publish(TransfermarktRepositoryEvents.NewAngeboteAbgeholt);
            // Runs after generation so the wrapper it builds carries the new validUntil.
            StartComebackTimer();

            if (finishedCallback != null) finishedCallback();
        }

        public void OnTransfermarktAufgewertet()
        {
            // The next GetAngeboteWrapper call recomputes this flag from the level comparison.
            transfermarktAngebote.CanGetNewAngeboteForFree = true;
        }

        public void KaufeSpieler(FussballspielerCandidate candidate, Action finishedCallback)
        {
            var command = new FussballspielerKaufenCommand(candidate.Id, (response) =>
            {
                // On a failed purchase only the error event is raised; the player is not added and
                // finishedCallback is not called.
                if (!response.KaufeSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    return;
                }
                
                // Once the player is in the team, every offer with the same player Id is marked as
                // signed and its price is deducted.
                IoC.Get<IFussballspielerRepository>().AddFussballspieler(response.Fussballspieler,
                    (candidateInTeam) =>
                    {
                        foreach(var angebot in transfermarktAngebote.Angebote)
                        {
                            var spieler = angebot.Fussballspieler;
                            if(spieler.Id == response.Fussballspieler.Id)
                            {
                                angebot.Verpflichtet = true;
                                var price = angebot.Price;
                                IoC.Get<IResourcesRepository>().Reduce(price.Type, price.Value);
                            }
                        }
                        // Called without a null check, so callers must pass a callback here.
                        finishedCallback();
                    });
            });
            IoC.Get<ICommandPipeline>().Add(command);
        }

        public bool CanExceedKaderlimit(FussballspielerCandidate candidate)
        {
            var angebot = GetAngebotByFussballspieler(candidate);
            // A candidate that is not among the current offers cannot exceed the squad limit.
            if (angebot == null) return false;

            return angebot.KaderlimitIgnorieren;
        }

        public void TimerFinished()
        {
            // Called by the countdown started in StartComebackTimer.
            IsAngebotValid = false;
            IoC.Get<IPublishSubscribe>().Publish(TransfermarktRepositoryEvents.NewAngeboteAvailable);
        }

        private void StartComebackTimer()
        {
            var angeboteWrapper = GetAngeboteWrapper();
            if(angeboteWrapper == null)
            {
                return;
            }
            TimeSpan timeUntilValid = angeboteWrapper.TimeToScoutComeback;
            // A zero remaining time starts no countdown and leaves any running one untouched.
            if (timeUntilValid == TimeSpan.Zero) return;

            kaufenTimer = kaufenTimer ?? IoC.Get<ICountdownCallback>();
            kaufenTimer.Cancel();
            // The countdown takes seconds, so the span is converted with TotalSeconds.
            kaufenTimer.Start(timeUntilValid.TotalSeconds, TimerFinished);
        }

        private void GenerateFussballspieler()
        {
            var angebotWrapper = GetAngeboteWrapper();
            // Tier and unlocked slot count both use the level just recorded in
            // HoleAngeboteForFree.
            var stufe = angebotWrapper.GetSlotStufe(gebaeudeStufe);
            var unlockedSlots = angebotWrapper.GetUnlockedSlotCount(gebaeudeStufe);

            angebotList.Clear();
            
            for (int i=0; i < unlockedSlots; i++)
            {
                var angebot = new TransfermarktAngebot();
                // Every offer in a batch gets the same price, taken from the tier.
                angebot.Price = stufe.PreisNeuesAngebot;
                angebot.Fussballspieler = BuildFussballspieler(stufe);
                angebotList.Add(angebot);
            }
            // The new expiry is the current ITime value plus the cooldown from the wrapper.
            validUntil = IoC.Get<Assets.Evmefen.Framework.Platform.ITime>().GetNow() + angebotWrapper.NewAngeboteCooldown;
        }

        private Fussballspieler BuildFussballspieler(TransfermarktSlotStufe stufe)
        {
            var spieler = new Fussballspieler();

            // Integer UnityEngine.Random.Range excludes the maximum, so fitness is 18 to 41 and
            // age 19 to 30.
            spieler.MaximaleFrische = UnityEngine.Random.Range(18, 42);
            spieler.AktuelleFrische = spieler.MaximaleFrische;
            spieler.Alter = UnityEngine.Random.Range(19, 31);
            spieler.Id = Guid.NewGuid();
            spieler.Nationalitaet = (Land) UnityEngine.Random.Range(0, 200);
            // Names are random numeric strings from 1000 to 99999.
            spieler.Nachname = UnityEngine.Random.Range(1000, 100000).ToString();
            spieler.Vorname = UnityEngine.Random.Range(1000, 100000).ToString();
            spieler.NextGeburtstag = DateTime.Today + TimeSpan.FromDays(2);
            // Career end lies one to three years above the age, e.g. age 25 gives 26, 27 or 28.
            spieler.KarriereendeMit = UnityEngine.Random.Range(spieler.Alter + 1, spieler.Alter+4);
            // Talent ranges from 0 up to one below the tier's MaxTalent value.
            spieler.Talent = (FussballspielerTalentStufe)UnityEngine.Random.Range(0, (int)stufe.MaxTalent);
            spieler.Spielerstaerke = UnityEngine.Random.Range(1, 25);
            spieler.FaehigkeitsSlots = new List<FaehigkeitsSlot>();
            spieler.Position = (Fussballspielerposition)UnityEngine.Random.Range(0, 14);

            // Each avatar feature is 0 or 1; only Trikotfarbe is fixed at 0.
            spieler.Avatar.Augen = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Augenfarbe = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Bart = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Brauen = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Haare = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.HaareHinten = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Haarfarbe = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.HaarFx1farbe = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.HaarFx2farbe = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Hautfarbe = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Kopf = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Lippenfarbe = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Mund = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Nase = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Ohren = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Statur = UnityEngine.Random.Range(0, 2);
            spieler.Avatar.Trikotfarbe = 0;
            // Cast from a value from 0 to 4.
            spieler.Avatar.Ethnie = (Ethnie) UnityEngine.Random.Range(0,5);

            return spieler;
        }

        private List<FussballspielerCandidate> GetFussballspielerCandidates()
        {
            List<FussballspielerCandidate> list = new List<FussballspielerCandidate>();

            foreach (var angebot in transfermarktAngebote.Angebote)
            {
                var builder = new FussballspielerCandidateBuilder();
                builder.Fussballspieler = angebot.Fussballspieler;
                // Each candidate wraps the player of one offer, in the same order as the offers.
                list.Add(FussballspielerCandidate.CreateInstance(builder, false));
            }
            return list;
        }
        private void OnVerkaufenCompleted(FussballspielerCandidate candidate, Resource resource, Action finishedCallback)
        {
            // A value of -1 is treated as a failed sale: the error is published and the player
            // stays in the cache.
            if (resource.Value == -1)
            {
                IoC.Get<IPublishSubscribe>().Publish(CommunicationErrorEvent.HttpError);
                return;
            }
            // The sold player is removed from the cache before the returned resource amount is
            // credited.
            IoC.Get<IFussballspielerRepository>().RemoveSpielerFromCache(candidate.Id);
            IoC.Get<IResourcesRepository>().Raise(resource.Type, resource.Value);

            if (finishedCallback != null) finishedCallback();
        }

        private TransfermarktAngebot GetAngebotByFussballspieler(FussballspielerCandidate candidate)
        {
            // Linear search by player Id; the first matching offer is returned.
            foreach(var angebot in transfermarktAngebote.Angebote)
            {
                var spieler = angebot.Fussballspieler;
                if(spieler.Id == candidate.Entity.Id)
                {
                    return angebot;
                }
            }
            return null;
        }
    }
}
