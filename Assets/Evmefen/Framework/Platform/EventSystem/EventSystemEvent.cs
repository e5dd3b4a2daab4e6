using System;

namespace Evmefen.Framework.Platform.EventSystem
{
    /// <summary>
    /// An event of the event system, handed on to the publish subscribe system (SentToPublischSubscribe).
    /// </summary>
    public class EventSystemEvent
    {
        /// <summary>
        /// TEventPayload from Notify, which may differ from the payload's runtime type.
        /// </summary>
        public Type EventPayloadType { get; set; }
        public object EventPayload { get; set; }
    }
}
