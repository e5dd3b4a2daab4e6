/*
 * Holds a list of buildings, created empty in the constructor so callers can add without a null
 * check.
 */
using System.Collections.Generic;

using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
    public class NextGebaeudeUnlockEntity
    {
        public NextGebaeudeUnlockEntity()
        {
            this.Gebaeude = new List<Gebaeude>();
        }

        public List<Gebaeude> Gebaeude { get; set; }
    }
}
