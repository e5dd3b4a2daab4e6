/*
 * Contract with one query that returns the Kategorie list for a KategorieType.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IKategorieRepository
    {
        IList<Kategorie> GetKategorien(KategorieType category);
    }
}
