/*
 * Training settings covering SofotBeendenKosten, a per-minute float rate with integer min and max
 * caps, and Beschleunigung, a multiplier and two EntityTimeSpan durations.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Trainingskonfiguration
    {
        public Trainingskonfiguration()
        {
            // The min cap of 2 sits below the max cap of 100, but nothing here enforces that order
            // if either is changed. Both durations start as fresh EntityTimeSpan instances, so
            // they are non-null.
            SofotBeendenKostenMaxCap = 100;
            SofotBeendenKostenMinCap = 2;
            SofotBeendenKostenProMinute = 0.5f;
            BeschleunigungMultiplikator = 2f;
            BeschleunigungDauer = new EntityTimeSpan();
            BeschleunigungMaxDauer = new EntityTimeSpan();
        }

        [DataMember]
        public float SofotBeendenKostenProMinute { get; set; }

        [DataMember]
        public int SofotBeendenKostenMinCap { get; set; }

        [DataMember]
        public int SofotBeendenKostenMaxCap { get; set; }

        [DataMember]
        public float BeschleunigungMultiplikator { get; set; }

        [DataMember]
        public EntityTimeSpan BeschleunigungDauer { get; set; }

        [DataMember]
        public EntityTimeSpan BeschleunigungMaxDauer { get; set; }
    }
}
