/*
 * Formats a duration in seconds as up to three localized units, dropping zero parts.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Prilaza.Presentation.Loca.Vars;

    public class IntToBigTimeLocaVar : BaseLocaVar<int>
    {
        public IntToBigTimeLocaVar(int totalseconds) : base(totalseconds)
        {
        }

        /// <summary>
        /// The cast truncates toward zero, so 59.9 seconds is treated as 59.
        /// </summary>
        public IntToBigTimeLocaVar(double totalseconds) : base((int)totalseconds)
        {
        }

        protected override string GetValueInternal()
        {
            var t = System.TimeSpan.FromSeconds(value);

            // All four unit strings are resolved before the branches choose which ones to show.
            var days = this.GetLocaInternal("_INTERFACE_CONTENT_TAGE_", t.Days.ToIntLocaVar());
            var hours = this.GetLocaInternal("_INTERFACE_CONTENT_STUNDE_", t.Hours.ToIntLocaVar());
            var minutes = this.GetLocaInternal("_INTERFACE_CONTENT_MINUTE_", t.Minutes.ToIntLocaVar());
            var seconds = this.GetLocaInternal("_INTERFACE_CONTENT_SEKUNDE_", t.Seconds.ToIntLocaVar());

            // The largest unit present decides the branch. For example, 90,061 s (1 d 1 h 1 min 1
            // s) shows days, hours and minutes, and 259,200 s shows days only.
            if (t.TotalDays >= 1)
            {
                if (t.Hours == 0 && t.Minutes == 0)
                {
                    return string.Format("{0}", days);
                }

                if(t.Hours == 0)
                {
                    return string.Format("{0} {1}", days, minutes);
                }

                if (t.Minutes == 0)
                {
                    return string.Format("{0} {1}", days, hours);
                }

                return string.Format("{0} {1} {2}", days, hours, minutes);
            }

            // In this branch, 7,230 s (2 h 0 min 30 s) takes the Minutes == 0 case and shows hours
            // and seconds. 5,400 s shows hours and minutes.
            if (t.TotalHours >= 1)
            {
                if (t.Minutes == 0 && t.Seconds == 0)
                {
                    return string.Format("{0}", hours);
                }

                if (t.Minutes == 0)
                {
                    return string.Format("{0} {1}", hours, seconds);
                }

                if (t.Seconds == 0)
                {
                    return string.Format("{0} {1}", hours, minutes);
                }

                return string.Format("{0} {1} {2}", hours, minutes, seconds);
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
