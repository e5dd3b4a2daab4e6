/*
 * Formats a squad count against its limit as an "x/y" string by inheriting everything from
 * XofYLocaVar.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class KaderlimitLocaVar : XofYLocaVar
    {
        public KaderlimitLocaVar(int kaderCount, int kaderLimit, bool numberGroupSeparator = false)
            : base(kaderCount, kaderLimit, numberGroupSeparator)
        {
        }
    }
}
