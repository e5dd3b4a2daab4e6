/*
 * Wires up the shared services: it registers singleton factories with IoC, routes published
 * commands into the command pipeline and installs the request filters. Each property below
 * resolves its service from IoC on every access, so it depends on the registrations Initialize
 * makes. The later steps of Initialize read those same properties.
 */
using System;

namespace Evmefen.Shared
{
    using Shared.PublishSubscribe;
    using Shared.Rest.Filter;
    using Shared.Rest.FilterSystem;
    using Shared.InversionOfControl;
    using Shared.Command;

    public static class Bootstrap
    {

        #region semi singletons

        public static IAuthFilter AuthorizationFilter { get { return IoC.Get<IAuthFilter>(); } }
        public static IFailOverFilter FailOverFilter { get { return IoC.Get<IFailOverFilter>(); } }
        public static IPublishSubscribe PubSub { get { return IoC.Get<IPublishSubscribe>(); } }
        public static ICommandPipeline CommandPipeline { get { return IoC.Get<ICommandPipeline>(); } }
        #endregion

        public static void Initialize()
        {
            // Registration comes first because the other two steps resolve services registered
            // here.
            RegisterIoC();
            RegisterPubSub();
            RegisterRequestResponseFilter();
        }

        private static void RegisterRequestResponseFilter()
        {
            IRequestFilterSystem filterSystem = IoC.Get<IRequestFilterSystem>(); 
            // The filter system is cleared and then gets FailOverFilter ahead of
            // AuthorizationFilter.
            filterSystem.Clear();
            filterSystem.RegisterFilter(FailOverFilter);
            filterSystem.RegisterFilter(AuthorizationFilter);
        }

        private static void RegisterPubSub()
        {
            PubSub.Subscribe<ICommand>("CommandPipeline", cmd => 
            {
                // CommandPipeline is resolved again for each ICommand received under the key
                // CommandPipeline.
                CommandPipeline.Add(cmd);
            });
        }

        private static void RegisterIoC()
        {
            IoC.Add<IPublishSubscribe>(() => new PublishSubscribe.PublishSubscribe(), IoCLifespan.Singleton);
            IoC.Add<IRequestFilterSystem>(() => new RequestFilterSystem(), IoCLifespan.Singleton);
            IoC.Add<ICommandPipeline>(() => new CommandPipeline(), IoCLifespan.Singleton);
            IoC.Add<IAuthFilter>(() => new AuthFilter(), IoCLifespan.Singleton);
            IoC.Add<IFailOverFilter>(() => new FailOverFilter(), IoCLifespan.Singleton);
            IoC.Add<IRandomizer>(() => new Randomizer(), IoCLifespan.Singleton);
        }
    }

}
