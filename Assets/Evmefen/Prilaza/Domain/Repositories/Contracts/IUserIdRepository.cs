/*
 * Contract that updates and returns a single Guid.
 */
using System;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IUserIdRepository
    {
        void UpdateUserId(Guid userId);

        Guid GetId();
    }
}
