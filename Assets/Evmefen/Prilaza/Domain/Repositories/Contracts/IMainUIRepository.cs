/*
 * Contract that is filled from a LoginContext and returns a MainUiModel.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IMainUIRepository
    {
        MainUiModel Get();
        void SetCache(LoginContext context);
    }
}
