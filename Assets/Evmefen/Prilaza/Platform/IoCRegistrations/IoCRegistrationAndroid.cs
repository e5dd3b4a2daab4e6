/*
 * Binds the Android implementations of the platform services into the IoC container on top of the
 * shared registrations. Most are singletons, while the AppsFlyer and native-client bindings use
 * IoCLifespan.Create.
 */
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.IoCRegistrations
{
    using Framework.Platform;
    using Framework.Platform.NativeClient;
    using Framework.Platform.Os;
    using Framework.Platform.SocialMedia;
    using Logging;
    using Evmefen.Shared;

    public class IoCRegistrationAndroid : IoCRegistration
    {
        public override void Register()
        {
            // The shared registrations run first, so every Set call below is made after them.
            base.Register();

            IoC.Set<ISocialPrilaza>(() => new Framework.Platform.SocialMedia.GooglePlay(), IoCLifespan.Singleton);
            IoC.Set<ICustomizationOs>(() => new Framework.Platform.Os.CustomizationAndroid(), IoCLifespan.Singleton);
            // This binding and the native-client binding below use Create rather than Singleton,
            // unlike the other three.
            IoC.Set<IAppsFlyer>(() => new AppsFlyerAndroid(), IoCLifespan.Create);
            IoC.Set<INotificationHelper>(() => new NotificationHelperAndroid(), IoCLifespan.Singleton);
            IoC.Set<IPrilazaNativeClient>(() => new PrilazaAndroidNativeClient(), IoCLifespan.Create);
        }
    }
}
