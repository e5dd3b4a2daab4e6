/*
 * Formats a duration in seconds as at most two localized units: the largest one and the next one
 * down.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Presentation.Loca.Vars;

    public class IntToTimeLocaVar : BaseLocaVar<int>
    {
        public IntToTimeLocaVar(int totalseconds) : base(totalseconds)
        {
        }

        public IntToTimeLocaVar(double totalseconds) : base((int)totalseconds)
        {
        }

        protected override string GetValueInternal()
        {
            var t = System.TimeSpan.FromSeconds(value);

            var days = this.GetLocaInternal("_INTERFACE_CONTENT_TAGE_", t.Days.ToIntLocaVar());
            var hours = this.GetLocaInternal("_INTERFACE_CONTENT_STUNDE_", t.Hours.ToIntLocaVar());
            var minutes = this.GetLocaInternal("_INTERFACE_CONTENT_MINUTE_", t.Minutes.ToIntLocaVar());
            var seconds = this.GetLocaInternal("_INTERFACE_CONTENT_SEKUNDE_", t.Seconds.ToIntLocaVar());

            // Minutes and seconds are dropped once the span reaches a day. For example, 93,784 s
            // (1 d 2 h 3 min 4 s) shows days and hours.
            if (t.TotalDays >= 1)
            {
                if (t.Hours == 0)
                {
                    return string.Format("{0}", days);
                }

                return string.Format("{0} {1}", days, hours);
            }

            // Seconds are dropped at an hour or more. For example, 3,605 s shows hours only,
            // because its minutes are 0.
            if (t.TotalHours >= 1)
            {
                if (t.Minutes == 0)
                {
                    return string.Format("{0}", hours);
                }

                return string.Format("{0} {1}", hours, minutes);
            }

            if (t.TotalMinutes >= 1)
            {
                if (t.Seconds == 0)
                {
                    return string.Format("{0}", minutes);
                }

                return string.Format("{0} {1}", minutes, seconds);
            }

            return string.Format("{0}", seconds);
        }
    }
}
