/*
 * Checks the static IoC container's lifespans and binding rules, and PublishSubscribe's delivery
 * by message type. Each test clears the container first, because its bindings outlive a test.
 */
namespace Prilaza.Tests
{
    using System.Collections.Generic;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.PublishSubscribe;
    using Xunit;

    public class SharedInfrastructureTests
    {
        /// <summary>
        /// Serves only as a service type whose instances can be told apart by reference.
        /// </summary>
        private class Counter
        {
        }

        [Fact]
        public void IoC_SingletonGivesOneInstance_AlwaysNewANewOne_AddKeepsTheFirstBinding_SetReplacesIt()
        {
            IoC.Clear();
            IoC.Add<Counter>(() => new Counter(), IoCLifespan.Singleton);
            Assert.Same(IoC.Get<Counter>(), IoC.Get<Counter>());

            // Add over an existing binding keeps the singleton, so both calls still return one
            // instance; only Set replaces the binding.
            IoC.Add<Counter>(() => new Counter(), IoCLifespan.AlwaysNew);
            Assert.Same(IoC.Get<Counter>(), IoC.Get<Counter>());

            IoC.Set<Counter>(() => new Counter(), IoCLifespan.AlwaysNew);
            Assert.NotSame(IoC.Get<Counter>(), IoC.Get<Counter>());

            IoC.Remove<Counter>();
            // With no binding left, Get throws ArgumentException.
            Assert.Throws<System.ArgumentException>(() => IoC.Get<Counter>());

            // the client's lifespans: AppStart and InGame keep one instance, Create makes a new one each time
            IoC.Set<Counter>(() => new Counter(), IoCLifespan.InGame);
            Assert.Same(IoC.Get<Counter>(), IoC.Get<Counter>());
            IoC.Set<Counter>(() => new Counter(), IoCLifespan.AppStart);
            Assert.Same(IoC.Get<Counter>(), IoC.Get<Counter>());
            IoC.Set<Counter>(() => new Counter(), IoCLifespan.Create);
            Assert.NotSame(IoC.Get<Counter>(), IoC.Get<Counter>());
        }

        [Fact]
        public void PublishSubscribe_DeliversToEachSubscriberOfTheType_UntilUnsubscribed()
        {
            IoC.Clear();
            var publishSubscribe = new PublishSubscribe();
            var received = new List<string>();
            publishSubscribe.Subscribe<string>("a", s => received.Add("a:" + s));
            publishSubscribe.Subscribe<string>("b", s => received.Add("b:" + s));
            publishSubscribe.Subscribe<int>("c", i => received.Add("c:" + i));

            // The string reaches both string subscribers in subscription order but not the int
            // one. After a is removed, only b receives y.
            publishSubscribe.Publish("x");
            publishSubscribe.Unsubscribe<string>("a");
            publishSubscribe.Publish("y");

            Assert.Equal(new[] { "a:x", "b:x", "b:y" }, received);
        }
    }
}
