/*
 * Forwards published game events to Amplitude. Init must run first: it initializes
 * IAmplitudeLogger with the configured API key and subscribes to ITrackingEvent and IRevenueEvent.
 * Every handler then resolves IAmplitudeLogger again through IoC.
 */
using Evmefen.Framework.Platform.ThirdParty.Amplitude;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Settings;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Platform.Logging
{
    /// <summary>
    /// Sends the tracking and revenue events that the game publishes to Amplitude.
    /// </summary>
    public class AmplitudeLogger : ITrackingLogger
    {
        private const string SubscriberName = "AmplitudeLogger";

        public void Init()
        {
            IoC.Get<IAmplitudeLogger>().Init(GameSettings.Global.AmplitudeApiKey);

            var publishSubscribe = IoC.Get<IPublishSubscribe>();
            // Both subscriptions share one subscriber name, and the event type decides which
            // handler runs.
            publishSubscribe.Subscribe<ITrackingEvent>(SubscriberName, OnTrackingEvent);
            publishSubscribe.Subscribe<IRevenueEvent>(SubscriberName, OnRevenueEvent);
        }

        private void OnTrackingEvent(ITrackingEvent trackingEvent)
        {
            // Events without TrackingProperties are logged by name only, so the Properties
            // dictionary is never read from a null object.
            if (trackingEvent.TrackingProperties == null)
            {
                IoC.Get<IAmplitudeLogger>().LogEvent(trackingEvent.Name);
                return;
            }

            IoC.Get<IAmplitudeLogger>().LogEvent(trackingEvent.Name, trackingEvent.TrackingProperties.Properties);
        }

        private void OnRevenueEvent(IRevenueEvent revenueEvent)
        {
            // Each revenue event counts as a quantity of one, with the decimal price converted to
            // double.
            IoC.Get<IAmplitudeLogger>().LogRevenue(revenueEvent.ProductId, 1, (double)revenueEvent.Price);
        }
    }
}
