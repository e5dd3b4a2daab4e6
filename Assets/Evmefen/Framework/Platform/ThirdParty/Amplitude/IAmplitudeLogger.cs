/*
 * Wrapper over the Amplitude analytics service. It covers initialization with an API key and an
 * optional user id, event logging, user id and properties, opt-out, revenue, and switches for
 * session tracking and logging.
 */
using System.Collections.Generic;

namespace Evmefen.Framework.Platform.ThirdParty.Amplitude
{
    public interface IAmplitudeLogger
    {
        void Init(string apiKey);
		void Init (string apiKey, string userId);
        void LogEvent(string eventName);
		void LogEvent(string eventName, IDictionary<string, object> properties);
		/// <summary>
		/// The widest LogEvent overload adds an outOfSession flag to the event name and property
		/// dictionary.
		/// </summary>
		void LogEvent(string eventName, IDictionary<string, object> properties, bool outOfSession);
		void SetUserId(string userId);
		void SetUserProperties(IDictionary<string, object> properties);
		void SetOptOut(bool enabled);
		void LogRevenue(double amount);
		void LogRevenue(string productId, int quantity, double price);
		/// <summary>
		/// The widest LogRevenue overload also carries a receipt and its signature.
		/// </summary>
		void LogRevenue(string productId, int quantity, double price, string receipt, string receiptSignature);
		void TrackSessionEvents(bool enabled);
		void SetLogging(bool enabled);
    }
}
