namespace Prilaza.Tests
{
    using System;
    using System.IO;
    using Evmefen.Framework.Platform.Backend;
    using Evmefen.Framework.Platform.ThirdParty.Amplitude;
    using Evmefen.Prilaza.Platform;
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Platform.Loca.Adapters;
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Prilaza.Platform.Logging;
    using Evmefen.Prilaza.Platform.Logging.Events;
    using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
    using Evmefen.Prilaza.Platform.Settings;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Shared;
    using Evmefen.Shared.Authorization;
    using Evmefen.Shared.Contract;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.PublishSubscribe;
    using UnityEngine;
    using Xunit;

    public class PlatformTests
    {
        private static void Start()
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            IoC.Clear();
            IoC.Add<IJSONSerializer>(() => new JsonSerializer(), IoCLifespan.Singleton);
            IoC.Add<IPritatorPlayerPrefs>(() => new PritatorPlayerPrefs(), IoCLifespan.Singleton);
            IoC.Add<IPublishSubscribe>(() => new PublishSubscribe(), IoCLifespan.Singleton);
            IoC.Add<ICultureProvider>(() => new CultureProvider(), IoCLifespan.Singleton);
            IoC.Add<ILocaAssetProvider>(() => new LocaAssetProvider(), IoCLifespan.Singleton);
            IoC.Add<ILoca>(() => new OneSkyAdapter(), IoCLifespan.Singleton);
        }

        [Fact]
        public void PlayerPrefs_WhatIsStoredIsThereAfterARestart_DefaultsBeforeAnythingIsStored()
        {
            var folder = Path.Combine(Path.GetTempPath(), "prilaza-prefs-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("PRILAZA_PLAYERPREFS", folder);
            try
            {
                Start();
                var prefs = new PritatorPlayerPrefs();
                Assert.True(prefs.IsFirstStart());
                Assert.Null(prefs.GetGuestAuth());
                Assert.False(prefs.HasFailedSocialLogin());

                prefs.SetFirstStart(false);
                prefs.SetGuestAuth(new GuestAuth("device-1"));
                prefs.DisableSocialConnection();
                var spielbericht = Guid.NewGuid();
                prefs.SetSpielberichtToShowAtStart(spielbericht);
                prefs.SetTimeToForceShowSpielberichtAtStart(new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc));

                EngineLoop.Reset();
                var again = new PritatorPlayerPrefs();
                Assert.False(again.IsFirstStart());
                Assert.Equal("device-1", again.GetGuestAuth().DeviceId);
                Assert.True(again.HasFailedSocialLogin());
                Assert.Equal(spielbericht, again.GetSpielberichtIdToShowAtStart());
                Assert.Equal(new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc), again.GetTimeToForceShowSpielberichtAtStart());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PRILAZA_PLAYERPREFS", null);
                EngineLoop.Reset();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ServerUrls_TheSettingsFileUnlessThePrefsNameAnother()
        {
            Start();
            var urls = new ServerUrls();
            Assert.Equal("http://127.0.0.1:5177", GameSettings.Global.LoginServerUrl);
            Assert.Equal(GameSettings.Global.LoginServerUrl, urls.GetServerUrl());
            Assert.Equal(GameSettings.Global.LoginProxyServerUrl, urls.GetProxyUrl());

            urls.SetServerUrl("http://127.0.0.1:6000", true);
            Assert.Equal("http://127.0.0.1:6000", urls.GetServerUrl());
            urls.ResetUrls();
            Assert.Equal(GameSettings.Global.LoginServerUrl, urls.GetServerUrl());
        }

        [Fact]
        public void LocaVars_FormatWithTheLocaFile_MissingKeysShowTheKey()
        {
            Start();
            Assert.Equal("1h 1m", new IntToTimeLocaVar(3700).GetValue());
            Assert.Equal("2d", new IntToTimeLocaVar(2 * 86400).GetValue());
            Assert.Equal("1,200/5,000", new XofYLocaVar(1200, 5000, true).GetValue());
            Assert.Equal("3/4", new XofYLocaVar(3, 4).GetValue());
            Assert.Equal("-10", new VorzeichenIntLocaVar(10, false).GetValue());
            Assert.Equal("+5", 5.ToSignWithNumberLocaVar().GetValue());
            Assert.Equal("_FUSSBALLSPIELER_TALENT_GROSS_", new TalentToLocaVar(Evmefen.Shared.Enums.FussballspielerTalentStufe.Gross).GetValue());
        }

        [Fact]
        public void Tracking_APublishedEventIsPrintedAsOneLine()
        {
            Start();
            IoC.Add<IAmplitudeLogger>(() => new AmplitudeAdapter(), IoCLifespan.Singleton);
            new AmplitudeLogger().Init();
            var error = Console.Error;
            var written = new StringWriter();
            Console.SetError(written);
            try
            {
                IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.LoginProcessSocialLoginFailed, new LoginFailedTrackingProperties(LoginType.Social).Init()));
            }
            finally
            {
                Console.SetError(error);
            }

            Assert.Equal(new[] { "Amplitude: event LoginProcessSocialLoginFailed {Login Type: Social}" }, written.ToString().Trim().Split('\n'));
        }
    }
}
