/*
 * Pairs an instance factory with its IoCLifespan for one type. Both properties are set only by the
 * constructor.
 */
namespace Evmefen.Prilaza.Platform.IoCRegistrations
{
    using Evmefen.Shared;
    using Evmefen.Shared.InversionOfControl;

    public class IoCRegistrationSetup<TType>
    {
        public IoCRegistrationSetup(Func<TType> getInstance, IoCLifespan lifeSpan)
        {
            this.GetInstance = getInstance;
            this.LifeSpan = lifeSpan;
        }

        public Func<TType> GetInstance { get; private set; }

        public IoCLifespan LifeSpan { get; private set; }
    }
}
