/*
 * Produces Vorname and Nachname joined by one space. A null entity gives an empty string.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Entities;

    public class FussballspielerFullNameLocaVar : BaseLocaVar<Fussballspieler>
    {
        public FussballspielerFullNameLocaVar(Fussballspieler fussballspieler) : base(fussballspieler)
        {
        }

        protected override string GetValueInternal()
        {
            if(this.value == null)
            {
                return string.Empty;
            }

            return string.Format("{0} {1}", this.value.Vorname, this.value.Nachname);
        }
    }
}
