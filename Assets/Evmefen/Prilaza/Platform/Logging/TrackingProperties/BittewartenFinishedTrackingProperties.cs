using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    /// <summary>
    /// Properties attached to the Bittewarten_Finished tracking event.
    /// </summary>
    public class BittewartenFinishedTrackingProperties : BaseTrackingProperties
    {
        /// <summary>
        /// Fixed at construction, so the reported value does not change whether Init runs early or
        /// late.
        /// </summary>
        readonly double durationSincePleaseWaitStarted;

        /// <summary>
        /// Initializes a new instance of the <see cref="BittewartenFinishedTrackingProperties"/> class.
        /// </summary>
        /// <param name="secondsSpentInWartescreen">Duration since please wait started.</param>
        public BittewartenFinishedTrackingProperties(double secondsSpentInWartescreen)
        {
            durationSincePleaseWaitStarted = secondsSpentInWartescreen;
        }

        /// <summary>
        /// Create a defined set of properties.
        /// </summary>
        /// <returns>The properties.</returns>
        protected override IDictionary<string, object> CreateProperties()
        {
            var dict = new Dictionary<string, object>();       
            // Stored as a boxed double, as passed. The constructor parameter name says seconds,
            // but nothing here converts or checks it.
            dict.Add("Duration", durationSincePleaseWaitStarted);
            return dict;
        }
    }
}
