using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IWeltpokalMatchplanRepository
    {
        /// <summary>
        /// Takes no callback, so callers cannot learn through this contract when the refresh
        /// completes.
        /// </summary>
        void Refresh();
    }
}
