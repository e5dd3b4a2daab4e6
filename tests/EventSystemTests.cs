/*
 * Tests StackEventSystem, which keeps listeners as a stack. Notify offers a payload from the most
 * recently registered listener downward and stops at the first one that handles it. Deregister
 * also removes the listeners above the given one that deregister automatically, while
 * DeregisterOnlyMyself removes just the given one. The last test clears the static IoC, registers
 * a PublishSubscribe singleton, and checks that with SentToPublischSubscribe set, Notify publishes
 * an EventSystemEvent carrying the payload and its type.
 */
namespace Prilaza.Tests
{
    using System.Collections.Generic;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.PublishSubscribe;
    using Xunit;

    public class EventSystemTests
    {
        /// <summary>
        /// Logs each offer as "name:payload" and answers with its fixed flag. It implements the
        /// payload interface only for string, so other payload types do not reach it.
        /// </summary>
        private class Listener : IListener, IListenerEventPayload<string>
        {
            private readonly List<string> log;
            private readonly bool handles;

            public Listener(string name, List<string> log, bool handles, bool autoDeregister = true)
            {
                this.Name = name;
                this.log = log;
                this.handles = handles;
                this.AutoDeregister = autoDeregister;
            }

            public string Name { get; }

            public bool AutoDeregister { get; }

            public bool IsHandled(string eventPayload)
            {
                this.log.Add(this.Name + ":" + eventPayload);
                return this.handles;
            }
        }

        [Fact]
        public void Notify_AsksTheLastRegisteredFirst_AndStopsAtTheFirstThatHandlesIt()
        {
            var log = new List<string>();
            var eventSystem = new StackEventSystem();
            eventSystem.Register(new Listener("bottom", log, true));
            eventSystem.Register(new Listener("middle", log, true));
            eventSystem.Register(new Listener("top", log, false));

            // top declines and middle handles, so bottom is never asked and Notify returns true.
            Assert.True(eventSystem.Notify("e"));
            // No listener takes an int payload, so Notify gives false and the log is unchanged.
            Assert.False(eventSystem.Notify(42));
            Assert.Equal(new[] { "top:e", "middle:e" }, log);
        }

        [Fact]
        public void Deregister_RemovesTheListenersAboveThatDeregisterAutomatically_DeregisterOnlyMyselfKeepsThem()
        {
            var log = new List<string>();
            var eventSystem = new StackEventSystem();
            var bottom = new Listener("bottom", log, false);
            var workflow = new Listener("workflow", log, false);
            var keeper = new Listener("keeper", log, false, autoDeregister: false);
            var popup = new Listener("popup", log, false);
            eventSystem.Register(bottom);
            eventSystem.Register(workflow);
            eventSystem.Register(keeper);
            eventSystem.Register(popup);

            // This removes workflow and popup above it, but keeper stays because it does not
            // deregister automatically. That leaves bottom and keeper, so "a" is offered to keeper
            // and then bottom, and "b", sent after keeper alone is removed, reaches only bottom.
            eventSystem.Deregister(workflow);
            eventSystem.Notify("a");
            eventSystem.DeregisterOnlyMyself(keeper);
            eventSystem.Notify("b");

            Assert.Equal(new[] { "keeper:a", "bottom:a", "bottom:b" }, log);
        }

        [Fact]
        public void Notify_SentToPublishSubscribe_PublishesTheEventWithItsType()
        {
            IoC.Clear();
            IoC.Add<IPublishSubscribe>(() => new PublishSubscribe(), IoCLifespan.Singleton);
            var published = new List<EventSystemEvent>();
            IoC.Get<IPublishSubscribe>().Subscribe<EventSystemEvent>("test", published.Add);
            var eventSystem = new StackEventSystem { SentToPublischSubscribe = true };

            eventSystem.Notify(7);

            // The payload type comes from the boxed 7 at run time.
            Assert.Equal(typeof(int), published[0].EventPayloadType);
            Assert.Equal(7, published[0].EventPayload);
        }
    }
}
