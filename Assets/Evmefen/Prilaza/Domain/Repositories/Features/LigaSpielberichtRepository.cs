/*
 * Starts and loads match reports for one league match day by adding commands to a pipeline and
 * finishing the work in their result callbacks. Init must run first, since both commands read Tag
 * and EnemyName. On start, the callback copies the match report's goal counts into the own game of
 * that match day in the league repository. It then publishes events, stores the wrapped report and
 * hands it to the caller.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielberichtFeature;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class LigaSpielberichtRepository : SpielberichtRepository
    {
        public int Tag { get; private set; }

        public string EnemyName { get; set; }

        /// <summary>
        /// Without this call, Tag stays 0 and EnemyName stays null when the commands run.
        /// </summary>
        public void Init(int tag, string enemyName)
        {
            Tag = tag;
            EnemyName = enemyName;
        }

        public override void StartMatch(Action<SpielberichtWrapper> callback)
        {
            CommandPipeline.Add(
                new StartLigaGameCommand(
                    Tag,
                    spielbericht =>
                    {
                        Debug.LogWarning("For Tester Liga Spielbericht Id: " + spielbericht.Id);
                        // The away team name is replaced before the report is wrapped, so the
                        // tracking event and the caller both see EnemyName.
                        spielbericht.AuswaertsTeamName = EnemyName;
                        ILigaRepository ligaRepo = IoC.Get<ILigaRepository>();
                        LigaWrapper wrapper = ligaRepo.GetLigaWrapper();
                        // If no match day has this Tag, or it has no own game, no result is
                        // stored, but the events and the callback still run.
                        LigaSpieltag ligaSpieltag = wrapper.Entity.Spieltage.FirstOrDefault(x => x.Tag == Tag);
                        if (ligaSpieltag != null)
                        {
                            var ownSpiel = ligaSpieltag.Spiele.FirstOrDefault(x => wrapper.IsOwnSpiel(x));
                            if (ownSpiel != null)
                            {
                                // Only the counts matter: HeimTore 2 and AuswaertsTore 1 give
                                // lists of two and one new Tor objects; a negative count makes
                                // Enumerable.Range throw.
                                ligaRepo.SetLigaSpielErgebnis(Tag, ownSpiel.Id, Enumerable.Range(0, spielbericht.HeimTore).Select(x => new Tor()).ToList(),
                                    Enumerable.Range(0, spielbericht.AuswaertsTore).Select(x => new Tor()).ToList());
                            }
                        }

                        IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
                        publishSubscribe.Publish(SpielberichtRepositoryEvents.MatchStarted);
                        publishSubscribe.Publish(LigaRepositoryEvents.SpieltageUpdated);
                        // The field is set before the tracking properties are built, so they and
                        // the callback use the same wrapper.
                        latestSpielberichtWrapper = WrapSpielbericht.Wrap(spielbericht);
                        publishSubscribe.Publish<ITrackingEvent>(
                            new AmplitudeEvent(TrackingEvents.MatchStarted, new MatchStartedTrackingProperties(latestSpielberichtWrapper, true).Init()));
                        callback(latestSpielberichtWrapper);
                    }));
        }

        public override void Get(Guid spielberichtId, Action<SpielberichtWrapper> callback)
        {
            CommandPipeline.Add(
                new GetSpielberichtCommand(
                    spielberichtId,
                    spielbericht =>
                    {
                        // Unlike StartMatch, this leaves the stored wrapper unchanged and
                        // publishes nothing.
                        spielbericht.AuswaertsTeamName = EnemyName;
                        callback(WrapSpielbericht.Wrap(spielbericht));
                    }));
        }
    }
}
