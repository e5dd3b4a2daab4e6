/*
 * Resolves the texts of the match event screen for yellow cards, red cards, goals and conceded
 * goals by looking up fixed localization keys. The lookup goes through the ILoca service, which is
 * fetched from IoC on every call, and the class keeps no state of its own. Methods that take a
 * player name and a minute, or two scores, wrap each value as a loca var and pass the vars in a
 * fixed order to the key's template.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class InterfaceEreignisLocaProvider : IInterfaceEreignisLocaProvider
    {
        public string GetGelbeKarteTitel()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_EREIGNISSCREEN_GELB_");
        }

        public string GetGelbeKarteBeschreibung()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_GELB_BESCHREIBUNG_");
        }

        /// <summary>
        /// The name goes in as a string var and the minute as an int var, in that order, so the
        /// template must expect the player first and the minute second.
        /// </summary>
        public string GetGelbeKarteFett(string who, int minute)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_GELB_FETT_", who.ToStringLocaVar(), minute.ToIntLocaVar());
        }

        public string GetGelbeKarteGross()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_GELB_GROSS_");
        }

        public string GetRoteKarteTitel()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_EREIGNISSCREEN_ROT_");
        }

        public string GetRoteKarteBeschreibung()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_ROT_BESCHREIBUNG_");
        }

        public string GetRoteKarteFett(string who, int minute)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_ROT_FETT_", who.ToStringLocaVar(), minute.ToIntLocaVar());
        }

        public string GetRoteKarteGross()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_ROT_GROSS_");
        }

        public string GetTorTitel()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_EREIGNISSCREEN_TOR_");
        }

        /// <summary>
        /// Only the title has a conceded-goal variant in this class.
        /// </summary>
        public string GetGegentorTitel()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_EREIGNISSCREEN_GEGENTOR_");
        }

        public string GetTorBeschreibung()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_TOR_BESCHREIBUNG_");
        }

        public string GetTorFett(string who, int minute)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_TOR_FETT_", who.ToStringLocaVar(), minute.ToIntLocaVar());
        }

        /// <summary>
        /// The home score is passed first and the away score second, so a 2:1 home lead is passed
        /// as 2 and then 1.
        /// </summary>
        public string GetTorGross(int heimTor, int auswaertsTor)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_EREIGNISSCREEN_TOR_GROSS_", heimTor.ToIntLocaVar(), auswaertsTor.ToIntLocaVar());
        }
    }
}
