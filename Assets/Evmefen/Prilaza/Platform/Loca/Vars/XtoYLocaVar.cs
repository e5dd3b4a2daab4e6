/*
 * Same formatting as XofYLocaVar but joined with ":", so (2, 1) gives "2:1".
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public class XtoYLocaVar : XofYLocaVar
    {
        public XtoYLocaVar(int x, int y, bool numberGroupSeparator = false) : base(x, y, numberGroupSeparator)
        {
        }

        protected override string Separator
        {
            get { return ":"; }
        }
    }
}
