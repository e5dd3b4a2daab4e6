/*
 * Stands in for Amplitude tracking by writing one Debug.Log line per event, user property set or
 * revenue. The user id, when set, goes into every line, and opting out silences all output. It
 * keeps the call shapes of IAmplitudeLogger so callers need not know the difference.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Evmefen.Framework.Platform.ThirdParty.Amplitude
{
    /// <summary>
    /// Hands the tracking to Amplitude; here it has no SDK to hand to, so it prints one line per event.
    /// </summary>
    public class AmplitudeAdapter : IAmplitudeLogger
    {
        private string apiKey;
        /// <summary>
        /// Null until SetUserId is called; while null, lines carry no user part.
        /// </summary>
        private string userId;
        /// <summary>
        /// When true, Send drops every line.
        /// </summary>
        private bool optOut;

        public void Init(string apiKey)
        {
            this.apiKey = apiKey;
        }

        public void Init(string apiKey, string userId)
        {
            // The user id is set after the key, the same as calling both methods in turn.
            Init(apiKey);
            SetUserId(userId);
        }

        public void LogEvent(string eventName)
        {
            LogEvent(eventName, null, false);
        }

        public void LogEvent(string eventName, IDictionary<string, object> properties)
        {
            LogEvent(eventName, properties, false);
        }

        public void LogEvent(string eventName, IDictionary<string, object> properties, bool outOfSession)
        {
            // LogEvent("match_start", {mode: cup}) with user 42 logs "Amplitude (user 42): event
            // match_start {mode: cup}".
            Send("event " + eventName + (properties == null ? string.Empty : " " + Format(properties)));
        }

        public void SetUserId(string userId)
        {
            this.userId = userId;
        }

        public void SetUserProperties(IDictionary<string, object> properties)
        {
            // properties must not be null here, because Format enumerates it without checking.
            Send("user properties " + Format(properties));
        }

        public void SetOptOut(bool enabled)
        {
            this.optOut = enabled;
        }

        public void LogRevenue(double amount)
        {
            Send("revenue " + amount);
        }

        public void LogRevenue(string productId, int quantity, double price)
        {
            // For example, "revenue coins 2x 0.99".
            Send("revenue " + productId + " " + quantity + "x " + price);
        }

        public void LogRevenue(string productId, int quantity, double price, string receipt, string receiptSignature)
        {
            // Receipt and signature are not written to the log.
            LogRevenue(productId, quantity, price);
        }

        public void TrackSessionEvents(bool enabled)
        {
        }

        public void SetLogging(bool enabled)
        {
        }

        private void Send(string line)
        {
            // Opting out silences events, user properties and revenue alike.
            if (this.optOut)
            {
                return;
            }

            Debug.Log("Amplitude" + (this.userId == null ? string.Empty : " (user " + this.userId + ")") + ": " + line);
        }

        private static string Format(IDictionary<string, object> properties)
        {
            // Pairs are joined in the dictionary's own order, for example "{mode: cup, level: 3}".
            return "{" + string.Join(", ", properties.Select(x => x.Key + ": " + x.Value).ToArray()) + "}";
        }
    }
}
