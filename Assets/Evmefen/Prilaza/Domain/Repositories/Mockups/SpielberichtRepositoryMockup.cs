/*
 * Serves match reports from a bundled Unity resource instead of a server. Get, StartMatch and
 * GetLatestSpielbericht all go through GetSpielbericht. That method loads the first text asset
 * under a resources folder, deserializes it with Json.NET and wraps the result. StartMatch also
 * publishes a match-started event before it hands the report to its callback. The forced-report
 * accessors keep no state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Newtonsoft.Json;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielberichtFeature;
using Evmefen.Shared.Entities;
using UnityEngine;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Debug = UnityEngine.Debug;

namespace Evmefen.Prilaza.Domain.Repositories.Mockups
{
    [ExcludeFromCodeCoverage]
    public class SpielberichtRepositoryMockup : ISpielberichtRepository
    {
        /// <summary>
        /// Folder path relative to a Unity Resources folder, as Resources.LoadAll expects; every
        /// text asset in it is loaded.
        /// </summary>
        private const string Path = "Mockups/Features/Spielbericht/Run";

        public SpielberichtRepositoryMockup()
        {
        }

        public Guid GetForcedSpielbericht()
        {
            // Always returns the empty Guid because SetForceSpielbericht stores nothing.
            return Guid.Empty;
        }

        public void SetForceSpielbericht(Guid setForcedSpielberichtId)
        {
            return;
        }
        
        public void Get(Guid spielberichtId, Action<SpielberichtWrapper> callback)
        {
            callback.Invoke(this.GetSpielbericht());
        }

        public void StartMatch(Action<SpielberichtWrapper> callback)
        {
            IoC.Get<IPublishSubscribe>().Publish<SpielberichtRepositoryEvents>(SpielberichtRepositoryEvents.MatchStarted);
            callback.Invoke(this.GetSpielbericht());
        }

        public SpielberichtWrapper GetLatestSpielbericht()
        {
            return this.GetSpielbericht();
        }
        
        private SpielberichtWrapper GetSpielbericht()
        {
            var files = Resources.LoadAll<TextAsset>(Path);

            // An empty folder logs an error and yields null, so callers and callbacks receive null
            // rather than an exception.
            if (files.Length == 0)
            {
                Debug.LogError("No Spielbericht file to load");
                return null;
            }

            // Only the first loaded asset is used; if several files are present, load order
            // decides which report is served.
            var textAsset = files[0];

            if (textAsset == null)
            {
                return null;
            }

            using (var reader = new StringReader(textAsset.text))
            {
                using (var jReader = new JsonTextReader(reader))
                {
                    var deserializer = new JsonSerializer();

                    var spielbericht = deserializer.Deserialize<Spielbericht>(jReader);

                    return WrapSpielbericht.Wrap(spielbericht);
                }
            }
        }
    }
}
