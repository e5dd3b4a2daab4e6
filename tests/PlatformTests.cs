/*
 * Checks that the loca variables format numbers, times and keys through the loca adapter that
 * Start registers in the container. Each expected string comes from the loca data, and the talent
 * level's expected text is the key itself.
 */
namespace Prilaza.Tests
{
    using System;
    using Evmefen.Framework.Platform.Backend;
    using Evmefen.Prilaza.Platform;
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Platform.Loca.Adapters;
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Shared;
    using Evmefen.Shared.Contract;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.PublishSubscribe;
    using UnityEngine;
    using Xunit;

    public class PlatformTests
    {
        /// <summary>
        /// Resets the engine loop, the stored player prefs and the static container, then registers
        /// every service a loca variable resolves as a singleton. After this the test starts from
        /// empty prefs and fresh service instances.
        /// </summary>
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
        public void LocaVars_FormatWithTheLocaFile_MissingKeysShowTheKey()
        {
            Start();
            // 3700 seconds are 1 hour, 1 minute and 40 seconds; the expected text drops the
            // seconds.
            Assert.Equal("1h 1m", new IntToTimeLocaVar(3700).GetValue());
            // With true as the third argument, the expected text groups the thousands with a
            // comma.
            Assert.Equal("1,200/5,000", new XofYLocaVar(1200, 5000, true).GetValue());
            Assert.Equal("3/4", new XofYLocaVar(3, 4).GetValue());
            // With false as the second argument, the expected text is the value with a minus sign.
            Assert.Equal("-10", new VorzeichenIntLocaVar(10, false).GetValue());
            Assert.Equal("+5", 5.ToSignWithNumberLocaVar().GetValue());
            Assert.Equal("_FUSSBALLSPIELER_TALENT_GROSS_", new TalentToLocaVar(Evmefen.Shared.Enums.FussballspielerTalentStufe.Gross).GetValue());
        }
    }
}
