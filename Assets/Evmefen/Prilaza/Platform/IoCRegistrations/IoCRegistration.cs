/*
 * Wires the game's services into the IoC container by pairing each interface or class with a
 * factory lambda and a lifespan value: AppStart, InGame or, once, Create. Register is the single
 * entry point and runs seven private groups in a fixed order: presentation, platform, proxies,
 * workflows, localisation, repositories and domain. Each object is built inside its lambda, so the
 * container decides when to call the lambda and construct the object. The one lookup made while
 * registering is in RegisterLoca, which reads IPritatorPlayerPrefs to pick a localisation adapter.
 * That lookup makes the platform group a prerequisite for the localisation group.
 */
using Evmefen.Prilaza.Application;
using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Domain.Repositories.Features.Mannschaftsquatier;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt;
using Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Adapters;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.OnResume;
using Evmefen.Prilaza.Platform.Settings;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.RichText;
using Evmefen.Prilaza.Presentation.Music;
using Evmefen.Prilaza.Presentation.Settings;
using Assets.Evmefen.Prilaza.Domain;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.Backend;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.IronSourcePlattform;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Framework.Platform.SocialMedia;
using Evmefen.Framework.Platform.ThirdParty.Amplitude;
using Evmefen.Shared.Contract;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Platform.IoCRegistrations
{
    /// <summary>
    /// Holds no fields. All bindings go straight into the shared IoC registry, so calling Register
    /// on several instances repeats the same Add calls against the same container.
    /// </summary>
    public class IoCRegistration
    {
        /// <summary>
        /// Virtual, so a subclass can change the set of bindings. An override that does not call
        /// base.Register() skips every registration made by the private groups below.
        /// </summary>
        public virtual void Register()
        {
            RegisterPresentation();
            RegisterPlattform();
            RegisterProxies();
            RegisterWorkflows();
            // Must stay after RegisterPlattform. RegisterLoca calls
            // IoC.Get<IPritatorPlayerPrefs>() while it runs, and that binding is only added in the
            // platform group. Moving this call earlier would make the lookup happen before the
            // binding exists.
            RegisterLoca();
            RegisterRepositories();
            RegisterDomain();
        }
        
        /// <summary>
        /// The presentation group holds a single binding, the tap-duration settings, with the
        /// InGame lifespan.
        /// </summary>
        private void RegisterPresentation()
        {
            //InitTapDurationSettings
            IoC.Add<ITapDurationSettings>(() =>
            {
                return new TapDurationSettings();
            }, IoCLifespan.InGame);            
        }

        /// <summary>
        /// Platform bindings. Most use InGame. IControllerProvider, IApp, the tutorial and sprite
        /// providers, IFacebook and IAmplitudeLogger use AppStart, and ICountdownCallback alone
        /// uses Create. IPritatorPlayerPrefs, added here, is read back during RegisterLoca.
        /// </summary>
        private void RegisterPlattform()
        {
            IoC.Add<IIronSourceWrapper>(() =>
            {
                return new IronSourceWrapper();
            }, IoCLifespan.InGame);

            // Unlike the other factories, this one constructs nothing. Each time the container
            // calls it, it returns whatever SingletonMonoBehaviour<MusicManager>.Instance supplies
            // at that moment.
            IoC.Add<IMusicManager>(() => SingletonMonoBehaviour<MusicManager>.Instance, IoCLifespan.InGame);

            IoC.Add<IInAppPaymentManager>(() =>
            {
            	return new InAppPaymentManager();
            }, IoCLifespan.InGame);

            IoC.Add<IWWW>(() =>
            {
            	return new RestWWW();
            }, IoCLifespan.InGame);
			
			IoC.Add<IJSONSerializer>(() =>
            {
                return new JsonSerializer();
            }, IoCLifespan.InGame);

            IoC.Add<IEventSystem>(() =>
            {
                return new StackEventSystem();
            }, IoCLifespan.InGame);

            // IEventSystem and ISceneEventSystem each have their own lambda calling new. The two
            // interfaces are therefore backed by distinct StackEventSystem objects, not by one
            // shared instance created here.
            IoC.Add<ISceneEventSystem>(() =>
            {
                return new StackEventSystem();
            }, IoCLifespan.InGame);

            // ControllerProvider is bound twice in this group: here under IControllerProvider with
            // AppStart, and again under its concrete type with InGame. The two lambdas build
            // separate objects, so code resolving the interface and code resolving the class do
            // not receive an instance produced by the same factory.
            IoC.Add<IControllerProvider>(() =>
            {
                return new ControllerProvider();
            }, IoCLifespan.AppStart);

            IoC.Add<IVarianceProvider>(() =>
            {
                return new VarianceProvider();
            }, IoCLifespan.InGame);

            // The only binding in this file that uses IoCLifespan.Create.
            IoC.Add<ICountdownCallback>(() =>
            {
                return new CountdownCallback();
            }, IoCLifespan.Create);

            IoC.Add<IBusyNotifier>(() =>
            {
                return new BusyNotifier();
            }, IoCLifespan.InGame);

            IoC.Add<IIconSetter>(() =>
            {
                return new IconSetter();
            }, IoCLifespan.InGame);

            IoC.Add<IGebauedeProvider>(() =>
            {
                return new GebaeudeProvider();
            }, IoCLifespan.InGame);

            // Concrete-type binding, kept apart from the IControllerProvider binding above. It has
            // its own lambda and its own lifespan, so changing one does not affect the other.
            IoC.Add<ControllerProvider>(() =>
            {
                return new ControllerProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IControllerLoader>(() =>
            {
                return new ControllerLoader();
            }, IoCLifespan.InGame);

            IoC.Add<ISpielberichtAtmoPlayer>(() =>
            {
                return new SpielberichtAtmoPlayer();
            }, IoCLifespan.InGame);

            // RegisterLoca resolves this interface during registration to decide which
            // localisation adapter to bind. Removing or renaming this binding breaks that lookup,
            // not just later consumers.
            IoC.Add<IPritatorPlayerPrefs>(() =>
            {
                return new PritatorPlayerPrefs();
            }, IoCLifespan.InGame);

            IoC.Add<IPritatorSystemInfo>(() =>
            {
                return new PritatorSystemInfo();
            }, IoCLifespan.InGame);

            IoC.Add<IApp>(() =>
            {
                return new App();
            }, IoCLifespan.AppStart);

            // The four tutorial UI providers and the sprite provider that follows all use
            // AppStart, unlike the InGame services registered around them.
            IoC.Add<ITutorialAnchorProvider>(() =>
            {
                return new TutorialAnchorProvider();
            }, IoCLifespan.AppStart);

            IoC.Add<ITutorialArrowProvider>(() =>
            {
                return new TutorialArrowProvider();
            }, IoCLifespan.AppStart);

            IoC.Add<ITutorialSwipeProvider>(() =>
            {
                return new TutorialSwipeProvider();
            }, IoCLifespan.AppStart);

            IoC.Add<ITutorialToolTipProvider>(() =>
            {
                return new TutorialTutorialToolTipProvider();
            }, IoCLifespan.AppStart);

            IoC.Add<ISpriteProvider>(() =>
            {
                return new SpriteProvider();
            }, IoCLifespan.AppStart);

            IoC.Add<IOnResume>(() =>
            {
                return new OnResumeDevice();
            }, IoCLifespan.InGame);

            // The fully qualified name pins the type to Evmefen.Framework.Platform.SocialMedia,
            // whatever other imported namespaces contain.
            IoC.Add<IFacebook>(() =>
            {
                return new Evmefen.Framework.Platform.SocialMedia.Facebook();
            }, IoCLifespan.AppStart);

            // The only registration in this file made through IoC.Set rather than IoC.Add. It goes
            // through a different container call from every other binding here.
            IoC.Set<ISocialPrilaza>(() =>
            {
                return new SocialPrilazaStandalone();
            }, IoCLifespan.InGame);

            // IAmplitudeLogger resolves to AmplitudeAdapter, while ITrackingLogger resolves to
            // AmplitudeLogger, so the class names do not mirror the interface names. Check this
            // mapping before swapping either one. The two also differ in lifespan: AppStart here,
            // InGame for the tracking logger.
            IoC.Add<IAmplitudeLogger>(() =>
            {
                return new AmplitudeAdapter();
            }, IoCLifespan.AppStart);

            IoC.Add<ITrackingLogger>(() =>
            {
                return new AmplitudeLogger();
            }, IoCLifespan.InGame);

            IoC.Add<ITime>(() =>
            {
                return new Time();
            }, IoCLifespan.InGame);
            
            IoC.Add<IScreenTypToSceneProvider>(() =>
            {
                return new ScreenTypToSceneProvider();
            }, IoCLifespan.InGame);
            
            IoC.Add<IBuildingViewProvider>(() =>
            {
                return new BuildingViewProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IGuidToGameObjectProvider>(() =>
            {
                return new GuidToGameObjectProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IServerUrls>(() =>
            {
                return new ServerUrls();
            }, IoCLifespan.InGame);

            IoC.Add<IPurchaseFallbackHandler>(() =>
            {
                return new PurchaseFallbackHandler();
            }, IoCLifespan.InGame);
            
            IoC.Add<IHoverIconProvider>(() =>
            {
                return new HoverIconProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IAppsFlyer>(() =>
            {
                return new AppsFlyerBase();
            }, IoCLifespan.InGame);

            // Add is called without a type argument, so C# infers it from the lambda's return
            // type. The binding is keyed by the concrete CurrencyProvider class, and consumers
            // must request that class rather than an interface.
            IoC.Add(() =>
            {
                return new CurrencyProvider();
            }, IoCLifespan.InGame);

            // Same inference as above: this binding is keyed by FallbackStorePriceProvider itself.
            IoC.Add(() =>
            {
                return new FallbackStorePriceProvider();
            }, IoCLifespan.InGame);

            IoC.Add<ILoginQueueManager>(() =>
            {
                return new LoginQueueManager();
            }, IoCLifespan.InGame);
        }

        /// <summary>
        /// Every proxy binding in this group uses AppStart. Each factory calls a parameterless
        /// constructor, so no proxy receives dependencies through its constructor from here.
        /// </summary>
        private void RegisterProxies()
        {
            IoC.Add<ILoginProxy>(() =>
            {
                return new LoginProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IProfileProxy>(() =>
            {
                return new ProfileProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IDataProxy>(() =>
            {
                return new DataProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IInventarProxy>(() =>
            {
                return new InventarProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ITeamProxy>(() =>
            {
                return new TeamProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ILootboxProxy>(() =>
            {
                return new LootboxProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IIngameShopProxy>(() =>
            {
                return new IngameShopProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ITrainingProxy>(() =>
            {
                return new TrainingProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ITutorialProxy>(() =>
            {
                return new TutorialProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IFussballspielerProxy>(() =>
            {
                return new FussballspielerProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IGebaeudeProxy>(() =>
            {
                return new GebaeudeProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ILigaProxy>(() =>
            {
                return new LigaProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IResourcesProxy>(() =>
            {
                return new ResourcesProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IServerInfoProxy>(() =>
            {
                return new ServerInfoProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ITrackingProxy>(() =>
            {
                return new TrackingProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IWeltpokalProxy>(() =>
            {
                return new WeltpokalProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<IMatchProxy>(() =>
            {
                return new MatchProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ITransfermarktProxy>(() =>
            {
                return new TransfermarktProxy();
            }, IoCLifespan.AppStart);

            IoC.Add<ISpecialOfferProxy>(() =>
            {
                return new SpecialOfferProxy();
            }, IoCLifespan.AppStart);
        }

        /// <summary>
        /// Localisation bindings, all with InGame. This is the only group that reads from the
        /// container while registering, through IoC.Get&lt;IPritatorPlayerPrefs&gt;().
        /// </summary>
        private void RegisterLoca()
        {
            IoC.Add<ICultureProvider>(() =>
            {
                return new CultureProvider();
            }, IoCLifespan.InGame);

            IoC.Add<ILocaAssetProvider>(() =>
            {
                return new LocaAssetProvider();
            }, IoCLifespan.InGame);

            // The debug check runs once, at registration and outside the lambdas. A later change
            // to the preference does not alter which lambda is bound to ILoca. Example: with
            // IsLocaDebug() true, resolving ILoca yields a TransformatorLoca wrapping a new
            // OneSkyAdapterDebug; with it false, a TransformatorLoca wrapping a new OneSkyAdapter.
            if(IoC.Get<IPritatorPlayerPrefs>().IsLocaDebug())
            {
                IoC.Add<ILoca>(() =>
                {
                    return new TransformatorLoca(new OneSkyAdapterDebug());
                }, IoCLifespan.InGame);
            }
            else
            {
                IoC.Add<ILoca>(() =>
                {
                    // Each call of the chosen lambda builds a fresh adapter together with its
                    // TransformatorLoca. The adapter is therefore not shared between ILoca objects
                    // the container creates from this factory.
                    return new TransformatorLoca(new OneSkyAdapter());
                }, IoCLifespan.InGame);
            }
            
            // The remaining localisation providers are parameterless constructions registered by
            // interface with InGame, the same pattern as CultureProvider and LocaAssetProvider
            // above.
            IoC.Add<IItemLocaProvider>(() =>
            {
                return new ItemLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<ISpielberichtLocaProvider>(() =>
            {
                return new SpielberichtLocaProvider();
            }, IoCLifespan.InGame);
            
            IoC.Add<IInterfaceButtonLocaProvider>(() =>
            {
                return new InterfaceButtonLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IInterfaceEreignisLocaProvider>(() =>
            {
                return new InterfaceEreignisLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IConnectionErrorLocaProvider>(() =>
            {
                return new ConnectionErrorLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IAufstellungLocaProvider>(() =>
            {
                return new AufstellungLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IFussballspielerLocaProvider>(() =>
            {
                return new FussballspielerLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IResourceLocaProvider>(() =>
            {
                return new ResourceLocaProvider();
            }, IoCLifespan.InGame);

            IoC.Add<IGegnertaktikraumProvider>(() =>
            {
                return new GegnertaktikraumProvider();
            }, IoCLifespan.InGame);
            
            IoC.Add<ITrainingLocaProvider>(() =>
            {
                return new TrainingLocaProvider();
            }, IoCLifespan.InGame);
        }

        /// <summary>
        /// Workflow bindings are keyed by concrete class, not by interface, and all use InGame.
        /// Consumers must resolve them by their class type.
        /// </summary>
        private void RegisterWorkflows()
        {
            IoC.Add<BitteWartenWorkflow>(() =>
            {
                return new BitteWartenWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<AchievementWorkflow>(() =>
            {
                return new AchievementWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<FussballspielerWorkflow>(() =>
            {
                return new FussballspielerWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<LoginWorkflow>(() =>
            {
                return new LoginWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<MainWorkflow>(() =>
            {
                return new MainWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<TutorialWorkflow>(() =>
            {
                return new TutorialWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<GeburtstagWorkflow>(() =>
            {
                return new GeburtstagWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<PushNotificationsWorkflow>(() =>
            {
                return new PushNotificationsWorkflow();
            }, IoCLifespan.InGame);

            IoC.Add<DatapackageVersionCheckerWorkflow>(() =>
            {
                return new DatapackageVersionCheckerWorkflow();
            }, IoCLifespan.InGame);
        }

        /// <summary>
        /// This group contains both AppStart and InGame bindings, so choose the lifespan per entry
        /// when adding or moving a repository. No single rule covers the group.
        /// </summary>
        private void RegisterRepositories()
        {
            IoC.Add<ILoginRepository>(() =>
            {
                return new LoginRepository();
            }, IoCLifespan.AppStart);

            // IGegenspielerRepository is satisfied by WeltpokalGegenspielerRepository. Every
            // consumer of that interface gets this class, with AppStart.
            IoC.Add<IGegenspielerRepository>(() =>
            {
                return new WeltpokalGegenspielerRepository();
            }, IoCLifespan.AppStart);

            // The default and Weltpokal lineup repositories are separate interfaces with separate
            // implementations, both InGame. The general IFussballspielerRepository below uses
            // AppStart.
            IoC.Add<IFussballspielerDefaultAufstellungRepository>(() =>
            {
                return new FussballspielerDefaultAufstellungRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IFussballspielerWeltpokalAufstellungRepository>(() =>
            {
                return new FussballspielerWeltpokalAufstellungRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IFussballspielerRepository>(() =>
            {
                return new FussballspielerRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IStaerkeBerechnungRepository>(() =>
            {
                return new StaerkeBerechnungRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IKarriereEndeRepository>(() =>
            {
                return new KarriereEndeRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IDataPackageRepository>(() =>
            {
                return new DataPackageRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IInventarRepository>(() =>
            {
                return new InventarRepository();
            }, IoCLifespan.AppStart);

            // As with the lineups, default and Weltpokal play-system data have separate interfaces
            // and classes, both registered with InGame.
            IoC.Add<ISpielsystemDefaultRepository>(() =>
            {
                return new SpielsystemDefaultRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ISpielsystemWeltpokalRepository>(() =>
            {
                return new SpielsystemWeltpokalRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IMainUIRepository>(() =>
            {
                return new MainUiRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IIngameShopRepository>(() =>
            {
                return new IngameShopRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ISpielberichtRepository>(() =>
            {
                return new SpielberichtRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IWeltpokalSpielberichtRepository>(() =>
            {
                return new WeltpokalSpielberichtRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ISpielzugRepository>(() =>
            {
                return new SpielzugRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ITrainingsRepository>(() =>
            {
                return new TrainingsRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IGebaeudeRepository>(() =>
            {
                return new GebaeudeRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IGebaeudeStufenRepository>(() =>
            {
                return new GebaeudeStufenRepository();
            }, IoCLifespan.AppStart);
            
            IoC.Add<IResourcesRepository>(() =>
            {
                return new ResourcesRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IKategorieRepository>(() =>
            {
                return new KategorieRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ISpielStartenRepository>(() =>
            {
                return new SpielStartenRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IClubnameRepository>(() =>
            {
                return new ClubnameRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IClublevelRepository>(() =>
            {
                return new ClublevelRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IStoreUrlRepository>(() =>
            {
                return new StoreUrlRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ITutorialRepository>(() =>
            {
                return new TutorialRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IUserIdRepository>(() =>
            {
                return new UserIdRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ILigaBelohnungRepository>(() =>
            {
                return new LigaBelohnungRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ISettingsRepository>(() =>
            {
                return new SettingsRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<ILootboxRepository>(() =>
            {
                return new LootboxRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IBuildMenuRepository>(() =>
            {
                return new BuildMenuRepository();
            }, IoCLifespan.AppStart);

            IoC.Add<IVereinsgelaendeRepository>(() =>
            {
                return new VereinsgelaendeRepository();
            }, IoCLifespan.AppStart);

            // The defensive and offensive slot and item repositories are four independent
            // bindings, all InGame. Replacing one implementation leaves the other three untouched.
            IoC.Add<IDefensivTaktikSlotRepository>(() =>
            {
                return new DefensivTaktikSlotRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IOffensivTaktikSlotRepository>(() =>
            {
                return new OffensivTaktikSlotRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IDefensivTaktikItemRepository>(() =>
            {
                return new DefensivTaktikItemRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IOffensivTaktikItemRepository>(() =>
            {
                return new OffensivTaktikItemRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ILigaRepository>(() =>
            {
                return new LigaRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ILigaSpieltagRepository>(() =>
            {
                return new LigaSpieltagRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IBackendDeltaTimeRepository>(() =>
            {
                return new BackendDeltaTimeRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IItemFreischaltungRepository>(() =>
            {
                return new ItemFreischaltungRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IServerInfoRepository>(() =>
            {
                return new ServerInfoRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ITrackingRepository>(() =>
            {
                return new TrackingRepository();
            }, IoCLifespan.AppStart);

            // The four Weltpokal ranking, user, game and match-plan repositories all use InGame.
            // The Weltpokal report repository registered earlier uses AppStart.
            IoC.Add<IWeltpokalRanglisteRepository>(() =>
            {
                return new WeltpokalRanglisteRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IWeltpokalUserRepository>(() =>
            {
                return new WeltpokalUserRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IWeltpokalSpielRepository>(() =>
            {
                return new WeltpokalSpielRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IWeltpokalMatchplanRepository>(() =>
            {
                return new WeltpokalMatchplanRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ITransfermarktRepository>(() =>
            {
                return new TransfermarktRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IMannschaftsquatierRepository>(() =>
            {
                return new MannschaftsquatierMockRepository();
            }, IoCLifespan.InGame);

            IoC.Add<ISpecialOfferRepository>(() =>
            {
                return new SpecialOfferRepository();
            }, IoCLifespan.InGame);

            IoC.Add<IPushNotificationsRepository>(() =>
            {
                return new PushNotificationsRepository();
            }, IoCLifespan.InGame);
        }

        /// <summary>
        /// Runs last in Register and holds the single domain-layer binding, the tutorial command
        /// handler provider, with AppStart.
        /// </summary>
        private void RegisterDomain()
        {
            IoC.Add<ITutorialCommandHandlerProvider>(() =>
            {
                return new TutorialCommandHandlerProvider();
            }, IoCLifespan.AppStart);
        }
    }
}
