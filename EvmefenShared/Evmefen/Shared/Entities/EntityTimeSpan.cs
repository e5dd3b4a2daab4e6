/*
 * Stores a duration as separate day, hour, minute and second fields so it serializes as plain
 * integers, and converts to and from System.TimeSpan.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class EntityTimeSpan
    {
        public EntityTimeSpan()
        {
        }

        public EntityTimeSpan(int day, int hour, int minute, int seconds)
        {
            this.Day = day;
            this.Hour = hour;
            this.Minute = minute;
            this.Second = seconds;
        }

        #region Properties

        [DataMember]
        public int Day { get; set; }

        [DataMember]
        public int Hour { get; set; }

        [DataMember]
        public int Minute { get; set; }

        [DataMember]
        public int Second { get; set; }
        #endregion

        #region Methods
        public TimeSpan ToTimeSpan()
        {
            // The parts are summed, so out-of-range fields still convert: Day 0 with Hour 25
            // yields one day and one hour.
            return TimeSpan.FromDays(this.Day) + TimeSpan.FromHours(this.Hour) + TimeSpan.FromMinutes(this.Minute) + TimeSpan.FromSeconds(this.Second);
        }

        public void Set(TimeSpan timespan)
        {
            // Only the components are kept, so milliseconds are dropped; 90 seconds becomes Minute
            // 1 and Second 30.
            this.Day = timespan.Days;
            this.Hour = timespan.Hours;
            this.Minute = timespan.Minutes;
            this.Second = timespan.Seconds;
        }
        #endregion
    }
}
