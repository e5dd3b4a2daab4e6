/*
 * Holds install-attribution data parsed from a JSON object and answers attribution questions from
 * it. Each getter reads one key and returns an empty string when the key is missing. The Track
 * methods turn game milestones into fixed event names and hand them to the virtual TrackEvent.
 * Init and TrackEvent are the points that platform subclasses override.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Logging
{
    /// <summary>
    /// Install attribution and the AppsFlyer events; here it has no SDK to hand to, so it prints one line per event.
    /// </summary>
    public class AppsFlyerBase : IAppsFlyer
    {
        private Dictionary<string, object> conversionData = new Dictionary<string, object>();

        public virtual void Init()
        {
        }

        public void SetConversionData(string conversionData)
        {
            // A JSON "null" deserializes to null, so it is replaced by an empty dictionary to keep
            // later lookups from failing.
            this.conversionData = JsonConvert.DeserializeObject<Dictionary<string, object>>(conversionData) ?? new Dictionary<string, object>();
        }

        public string GetStatus()
        {
            return GetConversionValue("af_status");
        }

        public string GetCampaign()
        {
            return GetConversionValue("campaign");
        }

        public string GetMediaSource()
        {
            return GetConversionValue("media_source");
        }

        public bool GetIsFacebook()
        {
            // This is true only when the stored value stringifies to exactly "True", as a JSON
            // boolean true does once deserialized to bool.
            return GetConversionValue("is_fb") == true.ToString();
        }

        public string GetFbAd()
        {
            return GetConversionValue("adgroup_name");
        }

        public string GetFbAdset()
        {
            return GetConversionValue("adset_name");
        }

        public void SendPurchaseEvent(decimal eurPrice)
        {
            // Invariant culture keeps a decimal point regardless of device locale, so 4.99m is
            // sent as "4.99 EUR".
            TrackEvent("af_purchase", eurPrice.ToString(CultureInfo.InvariantCulture) + " EUR");
        }

        public void TrackLevelUp(int newLevel)
        {
            TrackEvent("af_level_achieved", newLevel.ToString());
        }

        public void TrackTutorialCompletion()
        {
            TrackEvent("af_tutorial_completion", string.Empty);
        }

        public void TrackRegisterComplete()
        {
            TrackEvent("af_complete_registration", string.Empty);
        }

        protected virtual void TrackEvent(string eventName, string value)
        {
            Debug.Log("AppsFlyer: " + eventName + " " + value);
        }

        private string GetConversionValue(string key)
        {
            object value;
            // A missing key and a key holding a JSON null both give an empty string.
            return this.conversionData.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
        }
    }
}
