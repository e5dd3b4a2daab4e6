/*
 * Contract with a parameterless SetCache, int limits per Fussballspielerposition and in total, and
 * a bool test of an int value.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IMannschaftsquatierRepository
    {
        void SetCache();

        int GetNormalizedPositionLimit(Fussballspielerposition position);

        int GetKaderlimit();

        bool IsExceedingKaderlimit(int value);
    }
}
