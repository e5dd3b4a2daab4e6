/*
 * A lineup repository whose getter fetches the default spielsystem repository from IoC on every
 * read, so a value assigned through Init is never read back.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class FussballspielerDefaultAufstellungRepository : FussballspielerAufstellungRepository, IFussballspielerDefaultAufstellungRepository
    {
	    protected override ISpielsystemRepository SpielsystemRepository
	    {
		    get
		    {
			    return IoC.Get<ISpielsystemDefaultRepository>();
		    }
	    }
    }
}
